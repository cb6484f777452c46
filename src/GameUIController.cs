/*
 * Drives the in-game HUD: a staged dialogue box, a short-lived hover prompt, pause toggling, and
 * screen-space markers for lock-on, hover and boss targets. DisplayDialogue sets DialogueState to
 * 1, and UpdateDialogue, which runs first in every Update, steps through setup (1), opening sound
 * (2), opening slide (3), typing (4), waiting (5) and closing (6), each stage timed by
 * DialogueProgressTimer. Pausing dialogues freeze time and wait for Select presses, while others
 * close after DisappearTime. With DialogueOnly set, only the dialogue runs. Rewired player 0
 * supplies the input.
 */
using UnityEngine;
using Rewired;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameUIController : MonoBehaviour {
    public Character player;
    protected Rewired.Player p;
    int textIndex = 0;
    int textProgress = 0;
    string currentPrompt;
    public Text PromptBox;
    public RectTransform DialogueBox;
    public Text DialogueName;
    public Text DialogueText;
    public Text DialoguePrompt;
    public Transform HoverTarget;
    public Transform LockTarget;
    public GameObject PauseMenuObject;
    public GameObject InventoryPanelObject;
    public string InventoryButton = "Inventory";
    public string PauseButton = "Pause";
    public int HoverTextTimer;
    /// <summary>
    /// Default node, so currentDialogue is never null before the first DisplayDialogue call.
    /// </summary>
    DialogueNode currentDialogue = new DialogueNode(DialogueType.TEXT, "Alicia", "Hello, testing testing");
    public float DialogueBoxOpenTime = 0.5f;
    public static GameUIController instance;
    public RectTransform PortraitBox;
    public RectTransform MapBox;

    public int DialogueState = 0;
    float DialogueProgressTimer = 0f;
    public AudioClip DialogueBlip;
    public AudioClip DialogueStartSound;
    public AudioClip PortraitSound;

    public bool ControlHoverTargets = false;
    public Transform HoverTargetPrefab;

    public bool DialogueOnly = false;

    public List<Transform> HoverTargets = new List<Transform>();

    void Awake() {
        p = Rewired.ReInput.players.GetPlayer(0);
        instance = this;

    }
    // Use this for initialization
    void Start () {
        if(!DialogueOnly)
            player = Player.instance.GetComponent<Character>();
    }
	
	public void SetHoverText (string text) {
        PromptBox.enabled = true;
        PromptBox.text = text;
        // LateUpdate counts this from 2 down to 0 over two frames and hides the prompt on the
        // third. A caller must call again every frame, or at least every two frames, to keep the
        // prompt visible.
        HoverTextTimer = 2;

	}

    void Update() {
        UpdateDialogue();
        if(!DialogueOnly) {
            // Toggles on the Rewired "Pause" action. Opening sets timeScale to 0 and pauses the
            // camera's music, and closing restores both; the AudioSource checks allow a camera
            // without one.
            if(p.GetButtonDown("Pause") && PauseMenuObject != null) {
                if(!GameManager.InMenu) {
                    GameManager.InMenu = true;
                    Time.timeScale = 0;
                    PauseMenuObject.SetActive(true);
                    if(Camera.main.GetComponent<AudioSource>() != null) {
                        Camera.main.GetComponent<AudioSource>().Pause();
                    }
                }
                else {
                    PauseMenuObject.SetActive(false);
                    GameManager.InMenu = false;
                    Time.timeScale = 1;
                    if(Camera.main.GetComponent<AudioSource>() != null) {
                        Camera.main.GetComponent<AudioSource>().Play();
                    }
                }
            }
           
            // Lock-on takes priority: the lock marker follows the target's screen position and the
            // hover marker is hidden. Otherwise a hovered target gets the hover marker 4 units
            // above it in world space.
            if(player.GetComponent<LockOnTarget>().targetting) {
                LockTarget.position = Camera.main.WorldToScreenPoint(player.GetComponent<LockOnTarget>().currentTarget.position);
                LockTarget.gameObject.SetActive(true);
                HoverTarget.gameObject.SetActive(false);
            }
            else if(player.GetComponent<LockOnTarget>().hovering) {
                HoverTarget.position = Camera.main.WorldToScreenPoint(player.GetComponent<LockOnTarget>().hoverTarget.position + new Vector3(0, 4, 0));
                HoverTarget.gameObject.SetActive(true);
            }
            else {
                HoverTarget.gameObject.SetActive(false);
            }
            // Boss markers are rebuilt on every unpaused frame. All markers from the previous
            // frame are destroyed, then each "Boss"-tagged object gets a fresh one 6 units above
            // it. While timeScale is 0, the last markers stay frozen in place.
            if(ControlHoverTargets && Time.timeScale > 0) {
                if(HoverTargets.Count > 0) {
                    foreach(RectTransform t in HoverTargets)
                        Destroy(t.gameObject);
                    HoverTargets = new List<Transform>();
                }
                GameObject[] bosses = GameObject.FindGameObjectsWithTag("Boss");
                if(bosses.Length > 0) {
                    foreach(GameObject boss in bosses) {
                        Transform marker = Instantiate(HoverTargetPrefab);
                        // The marker is parented under this object, and its position is set in
                        // screen pixels from WorldToScreenPoint.
                        marker.SetParent(gameObject.transform);
                        marker.position = Camera.main.WorldToScreenPoint(boss.transform.position + Vector3.up * 6);
                        HoverTargets.Add(marker);
                    }
                }
            }
        }
        
    }

    private void LateUpdate() {
        if(HoverTextTimer <= 0) {
            PromptBox.enabled = false;
        }
        else {
            HoverTextTimer--;
        }
    }

    /// <summary>
    /// Opens the pause menu directly, rather than toggling it, and freezes time the same way the
    /// Pause button does.
    /// </summary>
    public void OpenPauseMenu() {
        PauseMenuObject.SetActive(true);
        if(Camera.main.GetComponent<AudioSource>() != null) {
            Camera.main.GetComponent<AudioSource>().Pause();
        }
        Time.timeScale = 0;
        GameManager.InMenu = true;
    }

    /// <summary>
    /// Does nothing without an assigned InventoryPanelObject; otherwise it pauses music and time
    /// like the pause menu.
    /// </summary>
    public void OpenInventory() {
        if(InventoryPanelObject != null) {
            InventoryPanelObject.SetActive(true);
            if(Camera.main.GetComponent<AudioSource>() != null) {
                Camera.main.GetComponent<AudioSource>().Pause();
            }
            Time.timeScale = 0;
            GameManager.InMenu = true;
        }
    }

    /// <summary>
    /// Restarts the box at the node's first line. State 1 with the timer at 0 makes setup run on
    /// the next UpdateDialogue, and a pausing node freezes time and marks GameManager.InDialogue at
    /// once.
    /// </summary>
    public void DisplayDialogue(DialogueNode dialogue) {
        currentDialogue = dialogue;
        DialogueState = 1;
        textIndex = 0;
        textProgress = 0;
        DialogueProgressTimer = 0f;
        if(dialogue.Pause) {
            Time.timeScale = 0;
            GameManager.InDialogue = true;
        }
    }

    public void DisplayInteractPrompt(string prompt) {

  
    }

    public void UpdateDialogue() {
        if(DialogueState > 0) {
            //Before dialogue appears
            DialogueProgressTimer -= Time.fixedDeltaTime;
            if(DialogueProgressTimer <= 0) {
                switch(DialogueState) {
                    //Setup for opening the box
                    case 1:
                        // Parks the box's left anchor at 1 and loads name, portrait and empty
                        // text, all hidden until stage 3.
                        DialogueBox.anchorMin = new Vector2(1, 0);
                        DialogueName.text = currentDialogue.Name;
                        PortraitBox.GetComponent<Image>().sprite = currentDialogue.Portrait;
                        DialogueText.text = "";
                        DialogueName.enabled = false;
                        DialogueText.enabled = false;
                        // The prompt shows only for pausing dialogues, because only they wait for
                        // a Select press.
                        if(currentDialogue.Pause)
                            DialoguePrompt.enabled = true;
                        else
                            DialoguePrompt.enabled = false;
                        PortraitBox.gameObject.SetActive(true);
                        if(MapBox != null) {
                            MapBox.gameObject.SetActive(false);
                        }
                        // Waits 0.2 on the frame-based timer before the opening sound plays and
                        // the box appears.
                        DialogueProgressTimer = .2f;
                        GetComponent<AudioSource>().PlayOneShot(PortraitSound);
                        DialogueState++;
                        break;
                    //beginning of the open
                    case 2:
                        GetComponent<AudioSource>().PlayOneShot(DialogueStartSound);
                        DialogueBox.gameObject.SetActive(true);
                        // The slide in stage 3 lasts DialogueBoxOpenTime, after which case 3
                        // reveals the text and moves to typing.
                        DialogueProgressTimer = DialogueBoxOpenTime;
                        DialogueState++;
                        break;
                    //inbetween phase that displays portrait, but not the dialogue
                    case 3:
                        DialogueText.enabled = true;
                        DialogueName.enabled = true;
                        PortraitBox.gameObject.SetActive(true);
                        DialogueProgressTimer = .2f;
                        DialogueState++;
                        break;
                    // Reached when the closing slide's timer runs out; it hides the box and
                    // returns to idle.
                    case 6:
                        DialogueBox.gameObject.SetActive(false);
                        DialogueState = 0;
                        break;
                    default:
                        break;
                }
            }

            //UPDATE PHASE---------------------------------------
            //Phase: Open Box---------
            if(DialogueState == 3) {
                // The anchor is 1 - cos(timer·π/openTime). As the timer runs from openTime to 0, x
                // slides from 2 to 0; with openTime 0.5, a timer of 0.25 gives x = 1.
                DialogueBox.anchorMin = new Vector2(1-Mathf.Cos((DialogueProgressTimer * Mathf.PI)/DialogueBoxOpenTime), 0);
            }
            //Phase: Typewriter effect------------
            else if(DialogueState == 4) {
                // Adds one character and one blip per frame, with no gap between blips.
                if(textProgress < currentDialogue.Text[textIndex].Length) {
                    textProgress += 1;
                    GetComponent<AudioSource>().PlayOneShot(DialogueBlip);
                }
                DialogueText.text = currentDialogue.Text[textIndex].Substring(0, textProgress);
                // The line completes on Select or one character early. For "Hi!" (length 3),
                // progress reaches 2 on the second frame, so the full text shows and the stage
                // moves to 5; an empty line completes at once.
                if(p.GetButtonDown("Select") || textProgress >= currentDialogue.Text[textIndex].Length - 1) {
                    textProgress = currentDialogue.Text[textIndex].Length;
                    DialogueText.text = currentDialogue.Text[textIndex].Substring(0, textProgress);
                    DialogueState = 5;
                    // A non-pausing line waits DisappearTime on the frame-based timer before
                    // closing.
                    if(!currentDialogue.Pause)
                        DialogueProgressTimer = currentDialogue.DisappearTime;
                }

            }
            //Phase: waiting for dialogue to be closed manually or time passes
            else if(DialogueState == 5) {
                if(currentDialogue.Pause) {
                    if(p.GetButtonDown("Select")) {
                        // A Select on the last line restores time, clears GameManager.InDialogue,
                        // hides the text and map toggles, and starts the close. An earlier line
                        // moves on and types the next one.
                        if(textIndex >= currentDialogue.Text.Count - 1) {
                            Time.timeScale = 1;
                            GameManager.InDialogue = false;
                            DialogueText.enabled = false;
                            DialogueName.enabled = false;
                            PortraitBox.gameObject.SetActive(false);
                            if(MapBox != null) {
                                MapBox.gameObject.SetActive(true);
                            }
                            DialogueState = 6;
                            DialogueProgressTimer = DialogueBoxOpenTime;
                        }
                        else {
                            textIndex += 1;
                            textProgress = 0;
                            DialogueState = 4;
                        }
                    }
                }
                else if(DialogueProgressTimer <= 0) {
                    DialogueText.enabled = false;
                    DialogueName.enabled = false;
                    PortraitBox.gameObject.SetActive(false);
                    if(MapBox != null) {
                        MapBox.gameObject.SetActive(true);
                    }
                    DialogueState = 6;
                    DialogueProgressTimer = DialogueBoxOpenTime;

                }
            }

                //Phase: closing box-----
            else if(DialogueState == 6) {
                // Mirrors the opening slide: x = 1 + cos(timer·π/openTime) runs from 0 back to 2
                // as the timer falls to 0.
                DialogueBox.anchorMin = new Vector2(1 + Mathf.Cos((DialogueProgressTimer * Mathf.PI)/DialogueBoxOpenTime), 0);
            }
        }
    }

}
