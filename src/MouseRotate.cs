using UnityEngine;

/// <summary>
/// Holds rotate settings but does nothing itself.
/// </summary>
public class MouseRotate : MonoBehaviour {

		public float RotateSpeed=10;
		public string Horizontal="Mouse X";
		public string Vertical="Mouse Y";

		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
			
		}
}
