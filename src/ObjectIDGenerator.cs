/// <summary>
/// Hands out persistent-object IDs after the 0-127 reserved for scene objects.
/// </summary>
public class ObjectIDGenerator {
	public static ObjectIDGenerator instance = new ObjectIDGenerator();
	public int NextID = 128;

	public int getNextID() {
		return NextID++;
	}
}
