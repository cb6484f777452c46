/*
 * Plays a scripted run of camera shots: it moves the main camera and the cast, and shows dialogue
 * lines until the last shot ends. Start opens the first shot. Each Update then either closes the
 * current shot or moves the camera along it by the shot's progress and lets ParseEvent fire events
 * whose delay has run out. Closing a shot snaps the camera and actors to their end states and
 * opens the next shot through StartShot. CheckNext steps through dialogue on button presses, and
 * SkipCutscene jumps straight to the final state. Actors are addressed by index or by tag into the
 * references list, and the component removes itself when done.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine.Events;
using UnityEngine.UI;
[System.Serializable]
public class Cutscene : MonoBehaviour {

    [HideInInspector]
    public List<CutsceneObjectReference> references = new List<CutsceneObjectReference>();
    [HideInInspector]
    public int index;
    [HideInInspector]
    public float timer;
    [HideInInspector]
    public float CameraRotateSpeed;
    [HideInInspector]
    public float CameraMoveSpeed;
    [HideInInspector]
    public Vector3 ShotStartLocation;
    [HideInInspector]
    public Quaternion ShotStartRotation;
    [HideInInspector]
    public List<CutsceneShot> Shots = new List<CutsceneShot>();


    public static Cutscene CurrentCutscene;

    /// <summary>
    /// Line of the current shot's dialogue on screen; it reaches Dialogue.Count once every line has
    /// been passed.
    /// </summary>
    private int DialogueIndex;
    public string Next = "Select";
    public string End = "Escape";
    public Transform DialogueHolder;
    public Text DialogueBox;
    public bool HasCheckpoint;
    public bool HasMusic;
    public AudioClip Music;
    public Transform Placeholder;
    public bool PlayOnStart;
    public float OldFOV;
    public float OldFogDistance;
    /// <summary>
    /// With CanSkipShot false, pressing Next past the last line hides the dialogue box, but the
    /// shot still waits for its timer.
    /// </summary>
    public bool CanSkipShot = true, CanSkipCutscene = true;
    public Transform VictoryScreen;

    void Awake(){
        // Turning the object off in Awake holds back Start, and so the whole cutscene, until
        // something activates the object.
        if (!PlayOnStart){
            gameObject.SetActive(false);
        }
        if (GameManager.CheckpointActive){
            gameObject.SetActive(false);
        }
        return;
    }
	// Use this for initialization
	void Start () {
        GameManager.InCutscene = true;
        OldFOV = Camera.main.fieldOfView;
        OldFogDistance = RenderSettings.fogEndDistance;
        // Throws when Shots is empty. StartShot reads dialogue from Shots[index], which is still 0
        // here, so it matches the argument.
        StartShot(Shots[0]);
        Time.timeScale = 1;
        CurrentCutscene = this;
        if (HasMusic){
            Camera.main.GetComponent<AudioSource>().clip = Music;
            Camera.main.GetComponent<AudioSource>().Play();
        }
	}
    void OnEnable(){
        return;
    }
	// Update is called once per frame
	void Update () {
        if (Input.GetButtonDown("Pause")){
            Camera.main.GetComponent<DialogueHandler>().OpenPauseMenu();
        }
        // Since && binds tighter than ||, a shot ends when its timer has run out and all its
        // dialogue is done, or when CheckNext reports a skip. CheckNext runs only when the first
        // part is false, so a Next press is not read in the frame a shot times out.
        if (timer <= 0 && (DialogueIndex >= Shots[index].Dialogue.Count) || CheckNext()){
            DialogueIndex = 0;
            // Snaps the camera and actors to the shot's end state, so an early or late end leaves
            // them where a finished shot would. A MOVE actor is placed on its target even if its
            // path has not got there.
            Camera.main.transform.position = Shots[index].cameraCommand.EndPosition;
            Camera.main.transform.rotation = Shots[index].cameraCommand.EndDirection;
            foreach (CutsceneEvent evnt in Shots[index].CutsceneCommands){
                if (evnt.command == CutsceneEventType.TELEPORT ||
                    evnt.command == CutsceneEventType.MOVE ||
                    evnt.command == CutsceneEventType.DIRECT_MOVE){
                    GetActor(evnt.actor).transform.position = evnt.target;
                }
                // Only the yaw is replaced: Orientation 90 turns the actor to 90 degrees about the
                // vertical axis and keeps its x and z angles.
                if (evnt.setOrientation){
                    GetActor(evnt.actor).transform.eulerAngles = new Vector3(GetActor(evnt.actor).transform.eulerAngles.x, evnt.Orientation, GetActor(evnt.actor).transform.eulerAngles.z);
                }
            }
            index++;
            if (index < Shots.Count){
                StartShot(Shots[index]);
            }
            else{
                // Destroy removes only this component. The return is required because index now
                // equals Shots.Count, and the code below would index past the list.
                Destroy(this);
                return;
            }
        }
        CutsceneShot currentShot = Shots[index];
        timer -= Time.deltaTime;
        float progress;
        if (currentShot.cameraCommand.CosMovementCurve) {
            // Ease in and out. With t as the elapsed fraction, clamped to 1 so an overrun or a
            // zero-length shot holds the end pose, progress = (1 - cos(pi*t)) / 2. So t = 0.25
            // gives about 0.15 and t = 0.5 gives 0.5.
            progress = 0.5f * (-Mathf.Cos(Mathf.Clamp01(1.0f - timer / Shots[index].time) * Mathf.PI) + 1.0f);
        }
        else{
            // Linear progress: with time 4 and timer 1, progress is 0.75. It is not clamped, but
            // Lerp and Slerp clamp t to 0..1, so a timer below zero holds the end pose.
            progress = 1 - (timer / Shots[index].time);
        }
        switch (currentShot.cameraCommand.LookType) {
            case CameraCommandType.ABSOLUTE:
                Camera.main.transform.rotation = Quaternion.Slerp(Shots[index].cameraCommand.StartDirection, Shots[index].cameraCommand.EndDirection, progress);
                break;
            case CameraCommandType.RELATIVE:
                // RELATIVE aims the camera at an actor and then applies EndDirection on top of
                // that aim, so EndDirection is an offset here, not a final rotation.
                Camera.main.transform.LookAt(GetActor(currentShot.cameraCommand.targetCueLook));
                Camera.main.transform.rotation *= currentShot.cameraCommand.EndDirection;
                break;
            case CameraCommandType.STATIC:
                break;
        }
        switch (currentShot.cameraCommand.MoveType){
            case CameraCommandType.ABSOLUTE:
                Camera.main.transform.position = Vector3.Lerp(Shots[index].cameraCommand.StartPosition, Shots[index].cameraCommand.EndPosition, progress);
                break;
            case CameraCommandType.RELATIVE:
                Camera.main.transform.position = GetActor(currentShot.cameraCommand.targetCueMove).position + currentShot.cameraCommand.EndPosition;
                break;
            case CameraCommandType.STATIC:
                break;
        }
        if (currentShot.cameraCommand.FOV > 0){
            Camera.main.fieldOfView = currentShot.cameraCommand.FOV;
        }
        if (currentShot.cameraCommand.FogDistance > 0){
            RenderSettings.fogEndDistance = currentShot.cameraCommand.FogDistance;
        }
        // ParseEvent runs every frame so delayed events can count down. DIRECT_MOVE actors slide
        // from the position stored by StartShot to their target at the camera's progress.
        foreach (CutsceneEvent evnt in currentShot.CutsceneCommands){
            ParseEvent(evnt);
            if (evnt.command == CutsceneEventType.DIRECT_MOVE){
                GetActor(evnt.actor).position = Vector3.Lerp(evnt.DirectMoveStartPosition, evnt.target, progress);
            }
        }
    }
    bool CheckNext(){
        if (Input.GetButtonDown(Next)){
            if (!DialogueHandler.Instance.DoneTyping){
                return false;
            }
            if (Shots[index].Dialogue.Count > DialogueIndex){
                DialogueIndex++;
            }
            Camera.main.GetComponent<DialogueHandler>().BossName.enabled = false;
            if (Shots[index].Dialogue.Count == DialogueIndex && CanSkipShot){
                return true;
            }
            if (Shots[index].Dialogue.Count > 0 && DialogueIndex < Shots[index].Dialogue.Count){
                Camera.main.GetComponent<DialogueHandler>().CurrentName = Shots[index].Dialogue[DialogueIndex].Name;
                DialogueHolder.gameObject.SetActive(true);
                Camera.main.GetComponent<DialogueHandler>().NameBox.text = Shots[index].Dialogue[DialogueIndex].Name;
                Camera.main.GetComponent<DialogueHandler>().SetText(Shots[index].Dialogue[DialogueIndex].Text);
                if (Shots[index].Dialogue[DialogueIndex].Image != null){
                    Camera.main.GetComponent<DialogueHandler>().PortraitBox.sprite = Shots[index].Dialogue[DialogueIndex].Image;
                }
            }
            else{
                DialogueHolder.gameObject.SetActive(false);
            }
        }
        return false;
    }
    /// <summary>
    /// Set index to this shot before calling: the dialogue below comes from Shots[index] and
    /// DialogueIndex, not from the argument. Update resets DialogueIndex to 0 first.
    /// </summary>
    public void StartShot(CutsceneShot shot){
        timer = shot.time;
        // A timed shot starts from wherever the camera is now; a shot with no time cuts to its end
        // pose except on an axis set to STATIC.
        if (shot.time > 0){
            shot.cameraCommand.StartPosition = Camera.main.transform.position;
            shot.cameraCommand.StartDirection = Camera.main.transform.rotation;
            CameraMoveSpeed = (Camera.main.transform.position - shot.cameraCommand.EndPosition).magnitude / shot.time;
        }
        else{
            if (shot.cameraCommand.MoveType != CameraCommandType.STATIC){
                Camera.main.transform.position = shot.cameraCommand.EndPosition;
            }
            if (shot.cameraCommand.LookType != CameraCommandType.STATIC){
                Camera.main.transform.rotation = shot.cameraCommand.EndDirection;
            }
            shot.cameraCommand.StartPosition = Camera.main.transform.position;
            shot.cameraCommand.StartDirection = Camera.main.transform.rotation;
        }
        if (Shots[index].Dialogue.Count > 0){
            Camera.main.GetComponent<DialogueHandler>().NameBox.text = Shots[index].Dialogue[DialogueIndex].Name;
            Camera.main.GetComponent<DialogueHandler>().SetText(Shots[index].Dialogue[DialogueIndex].Text);
            Camera.main.GetComponent<DialogueHandler>().CurrentName = Shots[index].Dialogue[DialogueIndex].Name;
            if (Shots[index].Dialogue[DialogueIndex].Image != null){
                Camera.main.GetComponent<DialogueHandler>().PortraitBox.sprite = Shots[index].Dialogue[DialogueIndex].Image;
            }
            if (DialogueHolder != null){
                DialogueHolder.gameObject.SetActive(true);
            }
        }
        else if (DialogueHolder != null){
            DialogueHolder.gameObject.SetActive(false);
        }
        // Events run once here so those without a delay fire on the shot's first frame, and each
        // DIRECT_MOVE actor's current position becomes the start of its slide.
        foreach (CutsceneEvent evnt in shot.CutsceneCommands){
            ParseEvent(evnt);
            if (evnt.command == CutsceneEventType.DIRECT_MOVE){
                evnt.DirectMoveStartPosition = GetActor(evnt.actor).transform.position;
            }
        }
    }
    /// <summary>
    /// Fires an event at most once. While Delay is above zero it only subtracts this frame's time,
    /// so Delay 0.5 fires on the first call after half a second has been counted off. Both Delay
    /// and Executed are changed on the event itself.
    /// </summary>
    public void ParseEvent(CutsceneEvent evnt){
        Transform actor = GetActor(evnt.actor);
        if (evnt.Executed){
            return;
        }
        if (evnt.Delay > 0){
            evnt.Delay -= Time.deltaTime;
            return;
        }
        evnt.Executed = true;
        switch (evnt.command){
            case CutsceneEventType.MOVE:
                actor.gameObject.SendMessage("FindPath", evnt.target);
                break;
            case CutsceneEventType.TELEPORT:
                actor.gameObject.SendMessage("CancelPath");
                actor.transform.position = evnt.target;
                break;
            case CutsceneEventType.ANIMATION:
                actor.GetComponentInChildren<Animator>().Play(evnt.AnimationName);
                break;
            case CutsceneEventType.INSTANTIATE:
                // A prefab entry is pointed at its new copy and IsPrefab is cleared, so later
                // events for this actor index address that copy.
                if (references[evnt.actor].IsPrefab){
                    references[evnt.actor].target = Instantiate(actor, evnt.target, Quaternion.identity);
                    references[evnt.actor].IsPrefab = false;
                }
                else{
                    Instantiate(actor, evnt.target, Quaternion.identity);
                }
                break;
            case CutsceneEventType.CLONE:
                Instantiate(actor, evnt.target, Quaternion.identity);
                break;
            case CutsceneEventType.SOUND_EFFECT:
                gameObject.GetComponent<AudioSource>().PlayOneShot(evnt.Sfx);
                break;
            case CutsceneEventType.SCREEN_SHAKE:
                Camera.main.SendMessage("AngleShake", evnt.Magnitude);
                Camera.main.SendMessage("PositionShake", evnt.Magnitude / 2);
                // Clearing Executed repeats the shake on every call for the rest of the shot;
                // position shake uses half the magnitude.
                evnt.Executed = false;
                break;
            case CutsceneEventType.SET_MUSIC:
                Camera.main.GetComponent<AudioSource>().clip = evnt.Sfx;
                Camera.main.GetComponent<AudioSource>().Play();
                break;
            case CutsceneEventType.NEXT_SCENE:
                GameManager.InCutscene = false;
                Destroy(this);
                GameManager.GoToLevel(evnt.AnimationName);
                break;
            case CutsceneEventType.DISPLAY_NAME:
                Camera.main.GetComponent<DialogueHandler>().BossName.enabled = true;
                // Hyphens become line breaks, so a display name A-B shows as A above B.
                Camera.main.GetComponent<DialogueHandler>().BossName.text = actor.gameObject.GetComponent<Character>().DisplayName.Replace("-", "\n");
                break;
        }
    }
    public Transform GetActor(string name){
        // The first tag match wins; null when none matches.
        foreach (CutsceneObjectReference c in references){
            if (c.tag == name){
                return c.target;
            }
        }
        return null;
    }
    public Transform GetActor(int id){
        return references[id].target;
    }
    public void OnDestroy(){
        GameManager.InCutscene = false;
        // A skip that reaches a next-scene event leaves the victory screen up, and the menu with it.
        GameManager.InMenu = VictoryScreen != null && VictoryScreen.gameObject.activeSelf;
    }
    public void SkipCutscene(){
        // Applies the remaining shots' end positions, yaw and animations without playing them;
        // sounds, spawns and camera moves are left out. The first NEXT_SCENE event stops here,
        // shows the victory screen and keeps the menu flag set.
        while (index < Shots.Count){
            foreach (CutsceneEvent evnt in Shots[index].CutsceneCommands){
                if (evnt.command == CutsceneEventType.TELEPORT ||
                    evnt.command == CutsceneEventType.MOVE ||
                    evnt.command == CutsceneEventType.DIRECT_MOVE){
                    GetActor(evnt.actor).transform.position = evnt.target;
                }
                if (evnt.setOrientation){
                    GetActor(evnt.actor).transform.eulerAngles = new Vector3(GetActor(evnt.actor).transform.eulerAngles.x, evnt.Orientation, GetActor(evnt.actor).transform.eulerAngles.z);
                }
                if (evnt.command == CutsceneEventType.ANIMATION) {
                    GetActor(evnt.actor).GetComponentInChildren<Animator>().Play(evnt.AnimationName);
                }
                if (evnt.command == CutsceneEventType.NEXT_SCENE) {
                    GameManager.InCutscene = false;
                    GameManager.InMenu = true;
                    Time.timeScale = 1;
                    VictoryScreen.gameObject.SetActive(true);
                    Destroy(this);
                    return;
                }
            }
            index++;
        }
        GameManager.InCutscene = false;
        GameManager.InMenu = false;
        Destroy(this);
    }
}
[System.Serializable]
public class CutsceneShot{
    public string Identifier = string.Empty;
    public List<CutsceneEvent> CutsceneCommands = new List<CutsceneEvent>();
    public List<CutsceneDialogue> Dialogue = new List<CutsceneDialogue>();
    public CameraCommand cameraCommand;
    /// <summary>
    /// Seconds; zero or less makes StartShot cut the camera straight to the end pose.
    /// </summary>
    public float time;
}
[System.Serializable]
public class CutsceneObjectReference{
    public string tag;
    public Transform target;
    /// <summary>
    /// The first INSTANTIATE event for this entry replaces target with the spawned copy.
    /// </summary>
    public bool IsPrefab;
    public CutsceneObjectReference(){
        tag = string.Empty;
    }
}
[System.Serializable]
public class CutsceneEvent {
    public CutsceneEventType command;
    /// <summary>
    /// Index into Cutscene.references.
    /// </summary>
    public int actor;
    public Vector3 target;
    public float Orientation;
    public bool setOrientation;
    public float Delay;
    public Vector3 DirectMoveStartPosition;
    public bool Executed;
    /// <summary>
    /// NEXT_SCENE also reads this as the level name.
    /// </summary>
    public string AnimationName;
    public AudioClip Sfx;
    public float Magnitude;
}
[System.Serializable]
public class CutsceneDialogue{
    public string Name = string.Empty;
    public string Text = string.Empty;
    public Sprite Image = null;
    public float Timer = 0;
    public float ButtonPrompt = 0;
}
