/*
 * When given an inventory, builds 50 item buttons under this object. Each button receives the
 * inventory, its slot index and the info panel by SendMessage, and its Button is appended to this
 * object's MenuNavigation list for navigation.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class InventoryPanel : MonoBehaviour {
    public Inventory inventory;

    public RectTransform itemButton;
    public Transform infoPanel;
    public Transform Cursor;

	void GenerateMenu () {
        Debug.Log("creating menu: " + inventory.ItemList.Count);
        if(inventory != null) {

            
            // The count is fixed at 50 whatever ItemList.Count is; each ItemButton disables itself
            // when its index has no item.
            for(int i = 0; i < 50; i += 1) {
                Transform newButton = Instantiate(itemButton);
                newButton.SetParent(transform);
                newButton.SendMessage("SetInventory", inventory);
                newButton.SendMessage("SetIndex", i);
                // After reparenting, the button's scale is reset to 1.
                newButton.localScale = new Vector3(1, 1, 1);

        
                MenuNavigation nav = gameObject.GetComponent<MenuNavigation>();
                nav.ButtonList.Add(newButton.GetComponent<Button>());
                if(infoPanel != null)
                    newButton.SendMessage("SetInfoPanel", infoPanel);
                   

        
            }
        }
	}

    public void ItemPressed() {
    }

	// Update is called once per frame
	void Update () {
        
	}

    /// <summary>
    /// Each call generates another 50 buttons and appends them to the navigation list, without
    /// removing earlier ones.
    /// </summary>
    public void SetInventory(Inventory inv) {
        inventory = inv;
        GenerateMenu();
    }
}
