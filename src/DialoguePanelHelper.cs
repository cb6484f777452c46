/*
 * Only holds references to a dialogue panel's text, portrait and panel objects; its Update does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class DialoguePanelHelper : MonoBehaviour {
    public Text NameBox;
    public Text DialogueBox;
    public Image PortraitBox;
    public Text BossName;
    public GameObject KazimirPanel;
    
    void Update() {
    }
   
}
