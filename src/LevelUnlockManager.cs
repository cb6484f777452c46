/*
 * Plays the level-select map's unlock sequence after a stage clear, then hands control to an
 * on-screen cursor. Update runs a state machine on SequenceIndex. Step 0 syncs every level, bonus
 * level and medal icon with GameManager's arrays. Step 1 awards what the stage in the static
 * levelCleared earned, step 3 drops in a bonus level, and step 4 drops in queued main levels one
 * at a time. Step 5 shows the buttons, starts the camera's audio and saves. SequenceTimer delays
 * each step while the else branch counts it down and animates drops; from step 6 the cursor
 * raycasts into the map to hover and select LevelSelectObject entries.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class LevelUnlockManager : MonoBehaviour
{
    public Canvas ButtonCanvas;
    /// <summary>
    /// Indexed like GameManager.UnlockedLevels, BossesBeaten and NoDeath, and in parallel with
    /// BeatenIcons and NoDeathIcons.
    /// </summary>
    public Transform[] Levels;
    /// <summary>
    /// Entry i matches UnlockedLevels[i + BonusLevelsStart] and BonusBossBeatenIcons[i].
    /// </summary>
    public Transform[] BonusLevels;
    public Image[] BeatenIcons;
    public Image[] NoDeathIcons;
    public Image[] BonusBossBeatenIcons;
    /// <summary>
    /// Entry i is shown only when UnlockedLevels[i + 5] is set, as step 5 applies.
    /// </summary>
    public Transform[] LevelButtons;
    public Button[] BonusLevelButtons;
    /// <summary>
    /// Step of the unlock sequence; 6 means it has finished and the cursor is live.
    /// </summary>
    public int SequenceIndex = 0;
    /// <summary>
    /// Incremented before use in step 4, so index 0 is never dropped in.
    /// </summary>
    public int LevelUnlockIndex = 0;
    public float SequenceTimer;
    /// <summary>
    /// Stage just cleared, set before this scene loads; values below BonusLevelsStart are main
    /// levels, the rest bonus levels.
    /// </summary>
    public static int levelCleared;
    public static bool levelNoDeath;
    public int BonusLevelUnlock;
    /// <summary>
    /// A drop moves only while its object is above this height, so 100 holds still anything at or
    /// below it, such as an object at the default DropHeight of 10.
    /// </summary>
    public float TargetHeight;
    /// <summary>
    /// A negative start makes the object rise briefly before falling: from -6 with DropAcc 15 it
    /// turns downward after 0.4 s.
    /// </summary>
    public float DropSpeed;
    public int DropHeight = 10;
    public float DropAcc = 15f;
    public bool[] LevelsToUnlock = new bool[6];
    public float LandShake = 0.5f;
    public RotateWithMouse PivotControl;
    public int BonusLevelsStart = 7;
    public int FinalLevelsStart = 5;
    /// <summary>
    /// Step 5 clears this, and PauseMenu.LevelSelect clears it too, so that step 0 goes straight to
    /// step 5.
    /// </summary>
    public static bool NewClearData = true;

    [Header("Effects")]
    public Transform CheckEffect;
    public Transform LandEffect;
    public AudioClip CheckSound;
    public AudioClip LandSound;
    public bool MouseDriven = false;
    public Vector2 CurrentButtonPosition;
    public Vector2 CursorPosition;
    public Image CursorIcon;
    public LayerMask LevelSelectLayer;
    public LevelSelectObject CurrentHover;
    public float CursorSpeed = 60;
    public Vector3 OldMousePosition;


    Rewired.Player p;
    /// <summary>
    /// Caches Rewired player 0 for the cursor, keeps the cursor icon hidden until step 5, and sets
    /// Time.timeScale to 1 so timers and drops advance.
    /// </summary>
    void Start()
    {
        OldMousePosition = Input.mousePosition;
        p = ReInput.players.GetPlayer(0);
        CursorIcon.gameObject.SetActive(false);
        Time.timeScale = 1;
        
    }

    void Update()
    {
        // The system cursor is locked and hidden every frame; CursorIcon stands in for it.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        // While B, A and Z are all held, bonus level 0 and its button are shown, and a LandEffect
        // spawns on each such frame.
        if(Input.GetKey(KeyCode.B) && Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.Z))
        {
            BonusLevels[0].gameObject.SetActive(true);
            Instantiate(LandEffect, BonusLevels[0].position, Quaternion.identity);
            BonusLevelButtons[0].gameObject.SetActive(true);
        }


        // A step runs only once its timer has run out; after step 5 sets SequenceIndex to 6 the
        // cursor branch takes over.
        if(SequenceTimer <= 0 && SequenceIndex <= 5)
        {
            switch (SequenceIndex)
            {

                //Sets boss icons and level unlocks
                //SequenceIndex 0
                case 0:
                    ButtonCanvas.enabled = false;
                    PivotControl.enabled = false;
                    // Marks the cleared stage unlocked before the loops below read UnlockedLevels.
                    if (NewClearData) { GameManager.UnlockedLevels[levelCleared] = true; }

                    for (int i = 0; i < Levels.Length; i++)
                    {
                        if (GameManager.UnlockedLevels[i])
                        {
                            Levels[i].gameObject.SetActive(true);
                            if (GameManager.BossesBeaten[i])
                            {
                                BeatenIcons[i].enabled = true;
                            }
                            else
                            {
                                BeatenIcons[i].enabled = false;
                            }
                            if (GameManager.NoDeath[i])
                            {
                                NoDeathIcons[i].enabled = true;
                            }
                            else
                            {
                                NoDeathIcons[i].enabled = false;
                            }
                        }
                        else
                        {
                            Levels[i].gameObject.SetActive(false);
                            BeatenIcons[i].enabled = false;
                            NoDeathIcons[i].enabled = false;
                        }
                    }

                    // With the default BonusLevelsStart of 7, bonus level 0 reads
                    // UnlockedLevels[7].
                    for (int i = 0; i < BonusLevels.Length; i++)
                    {

                        if (GameManager.UnlockedLevels[i + BonusLevelsStart])
                        {
                            BonusLevels[i].gameObject.SetActive(true);
                            if (GameManager.BonusBossesBeaten[i])
                            {
                                BonusBossBeatenIcons[i].enabled = true;
                            }
                            else
                            {
                                BonusBossBeatenIcons[i].enabled = false;
                            }
                        }
                        else
                        {
                            BonusLevels[i].gameObject.SetActive(false);
                            BonusBossBeatenIcons[i].enabled = false;
                        }
                    }

                    // Without a new clear, the award and drop steps are skipped and step 5 runs on
                    // the next frame.
                    if (!NewClearData)
                    {
                        SequenceIndex = 5;
                    }
                    else
                    {
                        SequenceIndex++;
                        SequenceTimer = 0.25f;
                    }
                    break;

                //Sets boss icons and unlocks new levels in order  
                //SequenceIndex 1
                case 1:

                    SequenceIndex = 5;

                    // Holds pending drops still until step 3 or 4 sets a real landing height.
                    TargetHeight = 100;

                    if(levelCleared < BonusLevelsStart)
                    {
                        
                        // Only a boss not beaten before is awarded, so replaying a cleared stage
                        // unlocks nothing.
                        if (!GameManager.BossesBeaten[levelCleared])
                        {
                            BeatenIcons[levelCleared].enabled = true;
                            GetComponent<AudioSource>().PlayOneShot(CheckSound);
                            Instantiate(CheckEffect, BeatenIcons[levelCleared].transform.position, Quaternion.identity);
                            GameManager.BossesBeaten[levelCleared] = true;

                            // Clearing level 0 queues levels 1 to 4; clearing any of 1 to 4 queues
                            // level 5 once bosses 1 to 4 are all beaten.
                            LevelsToUnlock = new bool[6];

                            if ((levelCleared == 0))
                            {

                                for (int i = 1; i < 5; i++)
                                {

                                    LevelsToUnlock[i] = true;

                                    SequenceIndex = 4;
                                    SequenceTimer = 0.5f;
                                }
                            }

                            if ((levelCleared > 0 && levelCleared < 5))
                            {

                                bool allCleared = true;
                                for (int i = 1; i < 5; i++)
                                {
                                    if(!GameManager.BossesBeaten[i])
                                    {
                                        allCleared = false;
                                    }
                                }

                                if(allCleared)
                                {
                                    LevelsToUnlock[5] = true;
                                    SequenceIndex = 4;
                                    SequenceTimer = 0.5f;
                                }
                            }
                        }
                        

                    }
                    else
                    {
                        // For example, levelCleared 8 with BonusLevelsStart 7 is bonus slot 1.
                        if (!GameManager.BonusBossesBeaten[levelCleared - BonusLevelsStart])
                        {
                            BonusBossBeatenIcons[levelCleared - BonusLevelsStart].enabled = true;
                            GetComponent<AudioSource>().PlayOneShot(CheckSound);
                            Instantiate(CheckEffect, BonusBossBeatenIcons[levelCleared - BonusLevelsStart].transform.position, Quaternion.identity);
                            GameManager.BonusBossesBeaten[levelCleared - BonusLevelsStart] = true;
                        }
                        
                        
                    }

                    


                    // A first no-death clear of levels 1 to 4 also goes to step 3; that overrides
                    // a queued step 4, which then follows once the bonus level lands.
                    if ((levelNoDeath && !GameManager.NoDeath[levelCleared]))
                    {
                        GameManager.NoDeath[levelCleared] = true;
                        NoDeathIcons[levelCleared].enabled = true;
                        Instantiate(CheckEffect, NoDeathIcons[levelCleared].transform.position, Quaternion.identity);
                        
                       

                        if(levelCleared > 0 && levelCleared < 5)
                        {
                            SequenceIndex = 3;
                            SequenceTimer = 0.5f;
                        }
                        
                    }


                    break;

                //Unlocks bonus level
                //SequenceIndex 3
                case 3:
                    
                    // Level n unlocks bonus level n - 1, so level 2 unlocks BonusLevels[1] and
                    // UnlockedLevels[1 + BonusLevelsStart].
                    Transform newBonusLevel = BonusLevels[levelCleared-1];
                    GameManager.UnlockedLevels[(levelCleared-1) + BonusLevelsStart] = true;

                    // The object's placed height becomes the landing target, and it is lifted to
                    // DropHeight to fall from there.
                    TargetHeight = newBonusLevel.position.y;
                    DropSpeed = -2;
                    newBonusLevel.position = new Vector3(newBonusLevel.position.x, DropHeight, newBonusLevel.position.z);
                    newBonusLevel.gameObject.SetActive(true);
                    SequenceTimer = 1;

                    break;

                //Unlocks New Levels
                //SequenceIndex 4
                case 4:

                    // Skips past the last dropped level to the next queued one, and finishes at
                    // step 5 past the end; with 1 to 4 queued, levels 1, 2, 3 and 4 fall a second
                    // apart.
                    LevelUnlockIndex++;

                    while (LevelUnlockIndex < LevelsToUnlock.Length && !LevelsToUnlock[LevelUnlockIndex])
                    {
                        LevelUnlockIndex++;
                    }

                    if (LevelUnlockIndex < LevelsToUnlock.Length)
                    {
                        

                        Transform newLevel = Levels[LevelUnlockIndex];

                        TargetHeight = newLevel.position.y;
                        DropSpeed = -6;
                        newLevel.position = new Vector3(newLevel.position.x, DropHeight, newLevel.position.z);
                        newLevel.gameObject.SetActive(true);
                        GameManager.UnlockedLevels[LevelUnlockIndex] = true;
                        // This landing does not advance the step; the next level starts when this
                        // timer runs out.
                        SequenceTimer = 1;
                    }
                    else
                    {
                        SequenceIndex = 5;
                    }

                    break;

                //Sets level buttons    
                //SequenceIndex 5
                case 5:


                    // So LevelButtons[0] follows level 5.
                    for (int i = 5; i < 5 + LevelButtons.Length; i++)
                    {
                        if (GameManager.UnlockedLevels[i])
                        {
                            LevelButtons[i - 5].gameObject.SetActive(true);
                        }
                        else
                        {
                            LevelButtons[i - 5].gameObject.SetActive(false);
                        }
                    }
                    ButtonCanvas.enabled = true;
                    PivotControl.enabled = true;
                    SequenceIndex = 6;
                    Camera.main.GetComponent<AudioSource>().Play();
                    // Later visits without a new clear then skip the awards.
                    NewClearData = false;
                    GameManager.Save(false);
                    CursorIcon.gameObject.SetActive(true);
                    break;

            }
        }
        else if(SequenceIndex < 6)
        {
            if(SequenceTimer > 0)
            {
                SequenceTimer -= Time.deltaTime;
            }

            //Drop In Bonus Boss Stage
            if (SequenceIndex == 3)
            {

                Transform newLevel = BonusLevels[levelCleared - 1];


                // Each frame the speed grows by DropAcc and the object moves down by speed times
                // frame time; the first frame at or below the target snaps it onto the target.
                if (newLevel.position.y > TargetHeight)
                {
                    DropSpeed += DropAcc * Time.deltaTime;
                    newLevel.position = new Vector3(newLevel.position.x, newLevel.position.y - DropSpeed * Time.deltaTime, newLevel.position.z);

                    if (newLevel.transform.position.y <= TargetHeight)
                    {
                        newLevel.position = new Vector3(newLevel.position.x, TargetHeight, newLevel.position.z);
                        
                        Camera.main.SendMessage("Shake", LandShake);
                        Instantiate(LandEffect, new Vector3(newLevel.position.x, 1, newLevel.position.z), Quaternion.identity);

                        // Moves on to step 4, so main levels queued in step 1 drop in after this
                        // one.
                        SequenceIndex++;

                        GetComponent<AudioSource>().PlayOneShot(LandSound);
                        TargetHeight = 100;
                    }

                }
            }

            //Drop In Level
            if (SequenceIndex == 4)
            {

                // Same drop as above for the level step 4 chose.
                Transform newLevel = Levels[LevelUnlockIndex];
                

                if (newLevel.position.y > TargetHeight)
                {
                    DropSpeed += DropAcc * Time.deltaTime;
                    newLevel.position = new Vector3(newLevel.position.x, newLevel.transform.position.y- DropSpeed * Time.deltaTime, newLevel.position.z);

                    if (newLevel.transform.position.y <= TargetHeight)
                    {
                        newLevel.position = new Vector3(newLevel.position.x, TargetHeight, newLevel.position.z);
                        Instantiate(LandEffect, new Vector3(newLevel.position.x, 1, newLevel.position.z), Quaternion.identity);
                        Camera.main.SendMessage("Shake", LandShake);
                        GetComponent<AudioSource>().PlayOneShot(LandSound);
                    }

                }
            }
        }
        else
        {
            // Stick input moves the cursor at CursorSpeed pixels per second, mouse motion is then
            // added unscaled, and both results are clamped to the screen.
            CursorIcon.transform.position = new Vector2(Mathf.Clamp(CursorIcon.transform.position.x + p.GetAxis("UIHorizontal") * CursorSpeed * Time.deltaTime, 0, Screen.width),
                Mathf.Clamp(CursorIcon.transform.position.y + p.GetAxis("UIVertical") * CursorSpeed * Time.deltaTime,0,Screen.height));

            CursorIcon.transform.position = new Vector2(Mathf.Clamp(CursorIcon.transform.position.x + p.GetAxis("MouseX"), 0, Screen.width),
            Mathf.Clamp(CursorIcon.transform.position.y + p.GetAxis("MouseY"), 0, Screen.height));

            // Select acts on every frame it is held, a mouse click only on the frame it goes down.
            if (p.GetButton("Select") || Input.GetMouseButtonDown(0))
            {
                if(CurrentHover != null) { CurrentHover.Select(); }
            }

            Ray r = Camera.main.ScreenPointToRay(CursorIcon.transform.position);
            RaycastHit hit;
            // The hit entry gets OnHover on every frame the ray, up to 100 units long, hits it.
            if (Physics.Raycast(r, out hit, 100, LevelSelectLayer))
            {
                // Moving straight onto another entry ends the hover of the one left.
                if(CurrentHover != null && CurrentHover.transform != hit.transform) { CurrentHover.EndHover(); }
                hit.transform.gameObject.SendMessage("OnHover");
                CurrentHover = hit.transform.gameObject.GetComponent<LevelSelectObject>();

                
            }
            else
            {
                if(CurrentHover != null)
                {
                    CurrentHover.EndHover();
                    CurrentHover = null;
                }
            }

        }


    }

   

    public void SetCurrentButtonPosition(RectTransform t)
    {
        CurrentButtonPosition = t.position;
    }

}
