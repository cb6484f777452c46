/*
 * Fills a dropdown with the supported resolutions and preselects the entry that matches the
 * current window size. It applies the chosen entry through Screen.SetResolution, and a toggle
 * handler sets full-screen mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResolutionDropdown : MonoBehaviour {

    public Dropdown dd;
    public Toggle fullScreenToggle;
    public Resolution[] resolutions;
	// Use this for initialization
	void Start () {
        resolutions = Screen.resolutions;
        foreach(Resolution r in resolutions)
        {
            dd.options.Add(new Dropdown.OptionData(r.ToString()));
        }

        for(int i=0;i<Screen.resolutions.Length;i++)
        {
            if(Screen.resolutions[i].width==Screen.width && Screen.resolutions[i].height == Screen.height)
            {
                // This selection is set before the listener is added, so it does not trigger a
                // resolution change.
                dd.value = i;
                break;
            }
        }
       
        
        dd.onValueChanged.AddListener(delegate {
            OnResolutionChange();
        });
        fullScreenToggle.isOn = Screen.fullScreen;
    }

    public void OnResolutionChange()
    {
        Debug.Log("Changing resolution");
        // Dropdown indices line up with the resolutions array because the options were added in
        // that array's order.
        Screen.SetResolution(resolutions[dd.value].width, resolutions[dd.value].height, Screen.fullScreen);
        Debug.Log(Screen.currentResolution.width + "x" + Screen.currentResolution.height);
    }

    public void OnToggle(Toggle t)
    {
        Debug.Log("Changing full screen");
        Screen.fullScreen = t.isOn;
    }
}
