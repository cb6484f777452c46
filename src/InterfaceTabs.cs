/*
 * Keeps one of Panels shown: SwitchToTab hides the current panel, then shows panel i. The first
 * switch hides panel 0.
 */
using UnityEngine;

public class InterfaceTabs : MonoBehaviour {
    public RectTransform[] Panels;
    private int CurrentPanel;

    public void SwitchToTab(int i) {
        Panels[CurrentPanel].gameObject.SetActive(false);
        CurrentPanel = i;
        Panels[i].gameObject.SetActive(true);
    }
}
