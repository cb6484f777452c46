using UnityEngine;

public class UIShake : MonoBehaviour {

	public float ShakeAmt;
	public float WobbleAmt;
	public float WobbleSpeed;
	private RectTransform rect;
	private float Timer = 4f;
	// Use this for initialization
	void Start () {
		rect = GetComponent<RectTransform> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Timer starts at 4 and loses 0.5 per frame, so the rect jumps every ninth frame.
		Timer -= 0.5f;
		if (Timer < 0f) {
			// The integer Range excludes its maximum, giving offsets from -4 to 3.
			rect.anchoredPosition = new Vector2(Random.Range (-4, 4), Random.Range (-4, 4));
			Timer = 4f;
		}
	}
}
