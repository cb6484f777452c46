/// <summary>
/// Identifies a dialogue speaker for DialogueCharacters.GetCharacter.
/// </summary>
public enum CharacterID { };
