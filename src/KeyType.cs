/// <summary>
/// Lists key kinds: three colours, boss, NONE and NODOOR.
/// </summary>
public enum KeyType { GREEN, RED, PURPLE, BOSS, NONE, NODOOR }
