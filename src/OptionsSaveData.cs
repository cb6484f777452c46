/// <summary>
/// The options file's contents: mixer volumes in decibels and the screen mode. Primitive fields
/// only, since LoadOptions' binder refuses any other type.
/// </summary>
[System.Serializable]
public class OptionsSaveData {
	public float MusicVol;
	public float SfxVol;
	public int resolutionWidth;
	public int resolutionHeight;
	public bool FullScreen;
}
