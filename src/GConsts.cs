/// <summary>
/// Game-wide constants.
/// </summary>
public class GConsts {
	// Grid size that positions are rounded to; -1 turns snapping off.
	public static float PixelSnap = -1f;
}
