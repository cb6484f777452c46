/// <summary>
/// Groups a dialogue character's display name with the file names of its portrait and sound effect,
/// all set by the constructor.
/// </summary>
internal class DialogueCharacterInfo{
    public string Name;
    public string PortraitFile;
    public string SfxFile;
    public DialogueCharacterInfo(string Name, string portraitFile, string SfxFile){
        this.Name = Name;
        this.PortraitFile = portraitFile;
        this.SfxFile = SfxFile;
    }
}
internal class DialogueCharacters{
    public static DialogueCharacterInfo GetCharacter(CharacterID id){
        return null;
    }
}
