/*
 * Shows a loading screen and starts loading the next scene asynchronously. Start applies an
 * optional ForceLevelLoad override to GameManager.LevelToLoadInt and clears the menu and cutscene
 * flags. Update waits two frames, then starts LoadNewScene once. That coroutine loads by build
 * index, or by GameManager.LevelToLoadString when the index is -1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {

    /// <summary>
    /// Counts frames, not seconds: the load starts on the second Update so the screen can be drawn
    /// first, and -1 keeps it from starting again.
    /// </summary>
    private int loadSceneTimer = 2;

    public Text LoadingTxt;
    public Text TipBox;

    public float loadingTimer = 1;
    public float tipTimer = 3;
    private float TipChangeTimer;
    /// <summary>
    /// -1 leaves GameManager's level choice as it is.
    /// </summary>
    public int ForceLevelLoad = -1;

	void Start () {
        if (ForceLevelLoad != -1)
        {

            GameManager.LevelToLoadInt = ForceLevelLoad;
        }

        GameManager.InMenu = false;
        GameManager.InCutscene = false;


    }
	
	void Update () {
        loadingTimer -= (Time.deltaTime * 1);
        tipTimer -= Time.deltaTime;

        if(loadingTimer <= 0)
        {
            loadingTimer = .5f;
        }

        if (tipTimer <= 0)
        {

            tipTimer = 3;
        }


        if(loadSceneTimer > 0)
        {
            loadSceneTimer--;

            if(loadSceneTimer <= 0)
            {
                StartCoroutine(LoadNewScene());
                loadSceneTimer = -1;
            }

        }
        


		
	}

    private void GenerateTip()
    {
        // Random.Range with ints excludes its upper bound, so the result is one of the cases 0 to
        // 9.
        switch(Random.Range(0,10))
        {
            case 0:
                TipBox.text = "I was part of the second wave of scientists sent to toil on Venus.  I don't know what became of the first.";
                break;
            case 1:
                TipBox.text = "The Ninja Empire is Evil.  You have to reform the Ninja Empire.";
                break;

            case 2:
                TipBox.text = "Challenge at Devil's Rock!";
                break;

            case 3:
                TipBox.text = "Fight to Win!";
                break;

            case 4:
                TipBox.text = "Try not to die!";
                break;

            case 5:
                TipBox.text = "Please avoid getting hit.  I can feel your pain.";
                break;

            case 6:
                TipBox.text = "Sometimes I take control of Jon Dagger's body at night to continue my research.  But, then again, you know all about that.";
                break;

            case 7:
                TipBox.text = "Those coins do nothing. But if you get them all you can brag to your friends!";
                break;

            case 8:
                TipBox.text = "I think we're being watched.";
                break;

            case 9:
                TipBox.text = "Knowledge is Power!";
                break;




        }
    }


    IEnumerator LoadNewScene()
    {
        AsyncOperation asynk;
        if(GameManager.LevelToLoadInt != -1)
        {
             asynk = SceneManager.LoadSceneAsync(GameManager.LevelToLoadInt);
        }
        else
        {
            asynk = SceneManager.LoadSceneAsync(GameManager.LevelToLoadString);
        }

        // The new scene activates as soon as it finishes loading, which ends the coroutine.
        asynk.allowSceneActivation = true;

        yield return asynk;
    }
}
