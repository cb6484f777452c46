using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's beam ammo count in a Text on the same object.
/// </summary>
public class BeamAmmoText : MonoBehaviour {

    Text box;
    // Use this for initialization
    void Start()
    {
        box = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame because BeamAmmo is static and changes from many places.
        box.text = Player.BeamAmmo.ToString();
    }
}
