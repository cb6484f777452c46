/*
 * Draws dialogue into UI text boxes each frame, revealing one character per frame with a periodic
 * blip sound. While GameManager.InDialogue is set and the shop is closed, it shows either
 * CurrentText in TEXT mode (set through SetText) or a choice node's lines in CHOICE mode (set
 * through SetChoice). During a cutscene it types CurrentText and raises DoneTyping once the line
 * is complete; otherwise the UI is hidden. MoveOn lets callers finish a line early or learn that
 * it is done, and Start publishes the static Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueHandler : MonoBehaviour {

    public NPC CurrentDialogue;
    DialogueNode CurrentNode;
    public int Index = 0;
    public float DialogueProgress = 0f;
    public string CurrentText;
    public string CurrentName;
    public DialogueMode CurrentType;
    public string CurrentChoice;
    public string[] Choices;
    public int ChoiceIndex;
    public string DialogueSelect = "Select";
    public string DialogueUp = "DialogueUp";
    public string DialogueDown = "DialogueDown";
    public bool DoneTyping;
    public GameObject UI;
    public Text NameBox;
    public Text DialogueBox;
    public Image PortraitBox;
    public Text BossName;
    public GameObject PauseMenuObject;
    public Rect dialogueBoxProportions;
    public bool inShop;
    public static DialogueHandler Instance;

    public AudioSource source;

    public AudioClip blip;
    void Start() {
        Instance = this;
        // Blips play through the Player's AudioSource, so Player.instance must already exist when
        // Start runs.
        source = Player.instance.gameObject.GetComponent<AudioSource>();
        
    }

    public int blipTimer;
    void Update() {
        if(GameManager.InDialogue && !GameManager.InShop) {
            UI.SetActive(true);
            string TempText = string.Empty;
            switch(CurrentType) {
                case DialogueMode.TEXT:
                Debug.Log("currentext" + CurrentText);
                    // Each frame adds one character. When blipTimer is at 0, a blip plays and the
                    // timer resets to 4, so starting from 0 blips sound on the 1st, 6th, 11th…
                    // typed characters.
                    if(DialogueProgress < CurrentText.Length) {
                        DialogueProgress += 1;
                        if(blipTimer <= 0) {
                            blipTimer = 4;
                            if(UI.activeSelf) {
                                source.PlayOneShot(blip);
                            }
                        }
                        else {
                            blipTimer--;
                        }
                    }
                    NameBox.text = CurrentName;
                    // DialogueProgress only grows until it reaches CurrentText.Length, so this
                    // Substring stays in range; the float is truncated to a character count.
                    TempText = CurrentText.Substring(0, (int)DialogueProgress);
                    DialogueBox.text = TempText;
                    break;
                case DialogueMode.CHOICE:
                    NameBox.text = CurrentNode.Name;
                    // ChoiceIndex, which SetChoice resets to 0, picks the marked line, and every
                    // choice is followed by a newline.
                    for(int i = 0; i < CurrentNode.Text.Count; i++) {
                        // Marks the choice the NPC's Index points at with a leading "--".
                        if(i == ChoiceIndex)
                            TempText += "--";
                        TempText += CurrentNode.Text[i] + "\n";
                    }
                    DialogueBox.text = TempText;
                    break;
            }
        }else if(GameManager.InCutscene) {

            string TempText = string.Empty;
            if(DialogueProgress < CurrentText.Length) {
                DialogueProgress += 1;
                if(blipTimer <= 0) {
                    blipTimer = 4;
                    if(UI.activeSelf) {
                        source.PlayOneShot(blip);
                    }
                }
                else {
                    blipTimer--;
                }
            }
            else {
                // DoneTyping becomes true only on a frame after the whole line is already showing;
                // SetText clears it again.
                DoneTyping = true;
            }

            // A press completes a typing line at once; Cutscene.CheckNext moves on to the next line.
            if(Input.GetButtonDown(DialogueSelect)) {
                if(DialogueProgress < CurrentText.Length) {
                    DialogueProgress = CurrentText.Length;
                }
            }
            TempText = CurrentText.Substring(0, (int)DialogueProgress);
            DialogueBox.text = TempText;
        } else {
            UI.SetActive(false);
        }
        
	}
    public void Exit() {
        
    }
    /// <summary>
    /// Returns false and reveals the rest of a line that is still typing, and returns true only
    /// when the full line already shows. A first call on a typing line therefore just completes it.
    /// </summary>
    public bool MoveOn() {
        Debug.Log("Moving on");
        if(DialogueProgress < CurrentText.Length) {
            DialogueProgress = CurrentText.Length;
            return false;
        }
        else {
            Debug.Log("Moving on true");
            return true;
        }
    }
    /// <summary>
    /// Steps to the next line of the current node. Past the last line, it follows the node's first
    /// Next entry.
    /// </summary>
    private void NextText() {
        Index++;
        DialogueProgress = 0;
        if(Index >= CurrentNode.Text.Count) {
            GotoNode(CurrentNode.Next[0]);
        }
    }
    
    private void GotoNode(int nextNode) {
        // A next node of -1 ends the dialogue by clearing GameManager.InDialogue, leaving
        // CurrentNode unchanged.
        if(nextNode == -1) {
            Debug.Log("Exit Code");
            GameManager.InDialogue = false;
            return;
        }
        // Index and progress are reset so the new node starts untyped at its first line.
        CurrentNode = CurrentDialogue.GetDialogue(nextNode);
        Index = 0;
        DialogueProgress = 0;
    }

    /// <summary>
    /// Shows an NPC's choice node: every choice, the first one marked.
    /// </summary>
    public void SetChoice(DialogueNode node) {
        CurrentNode = node;
        CurrentType = DialogueMode.CHOICE;
        ChoiceIndex = 0;
    }

    /// <summary>
    /// Restarts typing from the first character of text, in TEXT mode.
    /// </summary>
    public void SetText(string text) {
        CurrentText = text;
        CurrentType = DialogueMode.TEXT;
        DoneTyping = false;
        DialogueProgress = 0;
    }

    /// <summary>
    /// Begins an NPC's dialogue at its node 0, from the first line, untyped.
    /// </summary>
    private void StartDialogue(NPC dialogue) {
        GameManager.InDialogue = true;
        CurrentDialogue = dialogue;
        CurrentNode = CurrentDialogue.GetDialogue(0);
        Index = 0;
        DialogueProgress = 0;
        
        
    }

    /// <summary>
    /// Opens the pause menu and pauses the main camera's AudioSource. Unlike
    /// GameUIController.OpenPauseMenu, Time.timeScale is left as it is.
    /// </summary>
    public void OpenPauseMenu() {
        PauseMenuObject.SetActive(true);
        Camera.main.GetComponent<AudioSource>().Pause();
        GameManager.InMenu = true;
    }
}
