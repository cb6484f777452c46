/*
 * Pause overlay whose Update keeps the game paused, the system cursor shown and GameManager.InMenu
 * set on every frame it is active. Most of its button handlers clear InMenu as they resume, skip a
 * cutscene or leave the level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class PauseMenu : MonoBehaviour {

    public GameObject SkipButton;
    public GameObject ResumeButton;
    public static GameObject CurrentPauseMenu;

	void Start () {
        if (Camera.main.GetComponent<DialogueHandler>() != null)
        {

            // Registers this menu with the camera's DialogueHandler when there is one.
            Camera.main.GetComponent<DialogueHandler>().PauseMenuObject = gameObject;
        }
	}
	
	void Update () {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        Time.timeScale = 0;

        GameManager.InMenu = true;

        if(Input.GetButtonDown("Pause"))
        {
            // Clears input state so the same Pause press is not read again elsewhere this frame.
            Input.ResetInputAxes();
            Resume();
           
        }
	}

    public void Resume()
    {
        
        GameManager.InMenu = false;
        if(Camera.main.GetComponent<AudioSource>() != null)
        {
            Camera.main.GetComponent<AudioSource>().Play();
        }

        Time.timeScale = 1;
        gameObject.SetActive(false);
        
    }

    public void ResetToCheckpoint()
    {
        GameManager.ResetLevel();
    }


    public void Quit()
    {
        GameManager.InMenu = false;
        GameManager.GoToLevel("StartScreen");
        
    }

    public void SkipCutscene()
    {
        gameObject.SetActive(false);
        GameManager.InMenu = false;
        // Leaves ResumeButton selected for the next time the menu opens.
        GetComponent<EventSystem>().SetSelectedGameObject(ResumeButton.gameObject);
        Cutscene.CurrentCutscene.SkipCutscene();
        Camera.main.GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
    }

    public void LevelSelect()
    {
        GameManager.InMenu = false;
        // Tells the level-select scene there is no new clear, so it skips the award sequence.
        LevelUnlockManager.NewClearData = false;
        Time.timeScale = 1;
        GameManager.GoToLevel("Level Select");
    }

    public void ResetLevel()
    {
        GameManager.InMenu = false;
        Time.timeScale = 1;
        GameManager.HardResetLevel();
    }
}
