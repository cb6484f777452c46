/*
 * Main-menu actions wired to buttons: each one clears GameManager.CheckpointActive before sending
 * the player to a level. Start shows the system cursor, destroys any existing GameManager
 * instance's object and resets GameManager's static state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NavigationMenu : MonoBehaviour
{
    public int StartScene = 1;



    void Start () {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

        if(GameManager.instance != null)
        {
            Destroy(GameManager.instance.gameObject);
        }

        GameManager.Reset();
    }
	
	void Update () {
		
	}

    public void StartNew()
    {
        GameManager.CheckpointActive = false;

        // The level switch is requested before LevelManager and GameManager are reset.
        GameManager.GoToLevel(StartScene);
        LevelManager.Reset();
        GameManager.Reset();
    }

    public void GoToScene(int s)
    {
        GameManager.CheckpointActive = false;
        GameManager.GoToLevel(s);
    }

    public void LevelSelect(string s)
    {
        GameManager.CheckpointActive = false;
        // Unlocks levels 0 to 4 before going to the chosen level.
        for (int i = 0; i < 5; i++)
        {
            GameManager.UnlockedLevels[i] = true;
        }

        GameManager.GoToLevel(s);

    }

    public void GoToScene(string s )
    {
        GameManager.CheckpointActive = false;
        GameManager.GoToLevel(s);
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void Continue()
    {
        if (GameManager.Load())
        {
            Debug.Log("loading");
        }
    }

    public void OpenURL(string URL)
    {
        Application.OpenURL(URL);
    }
}
