using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes Awake also run while editing.
/// </summary>
[System.Serializable()]
[RequireComponent (typeof(Camera))]
[ExecuteInEditMode()]
public class Perspective2DSortMode : MonoBehaviour 
{
	public void Awake()
	{
        // Affects Camera.main, which need not be this GameObject's camera.
        Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
	}
}
