/*
 * Each frame, shows one pip image per point of the bound meter and hides the rest. Start binds the
 * HP meter of Player.instance's Character, and SetMeter can rebind it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour {
    public Transform PipObject;

    public Sprite FullPip;
    public Sprite EmptyPip;

    public List<Image> Pips = new List<Image>();

    public Meter Source;

    void Start() {
        SetMeter(Player.instance.GetComponent<Character>().HP);
    }
    public void SetMeter(Meter m) {
        Source = m;
    }

    public void ResetPips() {
        foreach(Image i in Pips) {
            i.enabled = false;
        }
        
    }

    void Update() {
        ResetPips();
        for(int i = 0; i < Pips.Count; i++) {
            // With currentValue 3, pips 0 to 2 show; values above Pips.Count show every pip.
            if(i < Source.currentValue)
                Pips[i].enabled = true;
           
        }
    }

}
