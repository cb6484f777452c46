using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slides the boss name across the screen in and back out.
/// </summary>
public class LevelInfoDisplay : MonoBehaviour {

	bool ShowingInformation;
	
	public float TextSpeed=4;

	public string CurrentName;

	public float TextLerp;

	public Text NameText;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (ShowingInformation) {
			//Ease Boss Name text clamped [-320,-30],[320,-30]
			if(TextLerp<1) {
				// Clamped to 1 so the Lerp never overshoots the end point.
				TextLerp=Mathf.Min (TextLerp+TextSpeed*Time.deltaTime,1);
			}
			NameText.rectTransform.anchoredPosition=Vector3.Lerp(new Vector3(-320,-30), new Vector3(320,-30),TextLerp);
		}else{
			//Same but opposite when no boss is present
            if (TextLerp > 0)
            {
                // Hiding runs twice as fast as showing.
                TextLerp = Mathf.Max(TextLerp - TextSpeed * 2 * Time.deltaTime, 0);
            }
			NameText.rectTransform.anchoredPosition=Vector3.Lerp(new Vector3(-320,-30), new Vector3(320,-30),TextLerp);
		}
	}

	/// <summary>
	/// Setting a name also starts the slide in.
	/// </summary>
	public void SetBossName(string name) {
		NameText.text=name;
		ShowingInformation=true;
	}

	public void HideName()
	{
		ShowingInformation=false;
	}
}
