/*
 * Tracks the active menu panel: SetPanel deactivates CurrentPanel, which must already be set,
 * before activating the new one.
 */
using UnityEngine;

public class PanelManager : MonoBehaviour
{
    public PanelController CurrentPanel;

	void Update () {
		
	}

    public void SetPanel(PanelController panel)
    {
        Debug.Log("Panel " + panel);
        CurrentPanel.Active = false;
        CurrentPanel = panel;
        panel.Activate();
    }
}
