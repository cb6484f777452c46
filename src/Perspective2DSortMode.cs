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
        // Affects this GameObject's own camera, which need not be Camera.main.
        GetComponent<Camera>().transparencySortMode = TransparencySortMode.Orthographic;
	}
}
