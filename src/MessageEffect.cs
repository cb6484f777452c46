/*
 * Shows a short message on every child Text. DisplayMessage sets the text and starts a 2 second
 * timer. Update rocks each box by an amount based on its index and fades the alpha over the final
 * second, then hides all boxes once the timer runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageEffect : MonoBehaviour {
	public static MessageEffect instance;

	public Text[] textBoxes;
	public float timer=0;
	public float MessageTime;
	// Use this for initialization
	void Start () {
		instance=this;
		textBoxes=GetComponentsInChildren<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		if(timer>0) {
			for(int i=0;i<textBoxes.Length;i++){
				textBoxes[i].enabled=true;
				textBoxes[i].transform.eulerAngles=new Vector3(0,0,Mathf.Sin(timer*i*3)*7);
				textBoxes[i].color=new Color(textBoxes[i].color.r,textBoxes[i].color.g,textBoxes[i].color.b,Mathf.Min (timer,1));
			}
			timer-=Time.deltaTime;
		}else{
			for(int i=0;i<textBoxes.Length;i++){
				textBoxes[i].enabled=false;
			}
		}
	}

	public void DisplayMessage(string Message) {
		for(int i=0;i<textBoxes.Length;i++){
			textBoxes[i].text=Message;
			timer=2;
		}
	}
}
