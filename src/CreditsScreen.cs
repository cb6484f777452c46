/*
 * Scrolls a credits RectTransform for ScrollTime seconds. It then fades the audio out over
 * EndTimer seconds and loads Scene once that countdown reaches zero.
 */
using UnityEngine;

public class CreditsScreen : MonoBehaviour {
    private float Timer;
    public float ScrollTime = 16f;
    public RectTransform rect;
    public AudioSource audioSrc;
    private float MaxEndTimer;
    public float EndTimer = 2f;
    public string Scene = "Start Screen";

    void Start() {
        Timer = ScrollTime;
        MaxEndTimer = EndTimer;
    }

    void Update() {
        if(Timer > 0) {
            Timer -= Time.deltaTime;
        }
        else {
            EndTimer -= Time.deltaTime;
            // Volume falls from 1 to 0 as EndTimer counts down. With the default 2 seconds, one
            // second in gives 0.5.
            audioSrc.volume = EndTimer / MaxEndTimer;
            if(EndTimer <= 0) {
                GameManager.GoToLevel(Scene);
            }
        }
        
         // Progress is 1 - Timer/ScrollTime, which is 0 at start and 1 when scrolling ends. The
         // anchors slide from (0,-2.5)-(1,0.5) to (0,0)-(1,3).
         rect.anchorMin = Vector2.Lerp(new Vector2(0,-2.5f), new Vector2(0, 0), 1f - (Timer/ScrollTime));
         rect.anchorMax = Vector2.Lerp(new Vector2(1,.5f), new Vector2(1, 3), 1f - (Timer/ScrollTime));
    }
    
}
