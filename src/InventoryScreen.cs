using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class InventoryScreen : MonoBehaviour {
    private Character character;
    private Inventory inventory;
    public int CurrentItemIndex = 0;
	// Use this for initialization
	void Start () {
        // Opening the screen pauses time and marks the game as in a menu; Escape undoes both and
        // destroys the screen.
        Time.timeScale = 0;
        GameManager.InMenu = true;
        character = Player.instance.GetComponent<Character>();
        inventory = Player.instance.GetComponent<Inventory>();
        // Passes the player and inventory down to every child handling SetPlayer or SetInventory.
        BroadcastMessage("SetPlayer", character);
        BroadcastMessage("SetInventory", inventory);
    }
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyUp(KeyCode.Escape)) {
            Time.timeScale = 1;
            Destroy(gameObject);
            GameManager.InMenu = false;
            
        }
	}

    public void SetCurrent(int current) {
        CurrentItemIndex = current;
    }

    public void UseItem() {
        // Uses the slot last chosen through SetCurrent; a stack loses one item, and its last item
        // removes the entry. An empty slot, or one past the end of the list, uses nothing.
        if(CurrentItemIndex >= inventory.ItemList.Count || inventory.ItemList[CurrentItemIndex] == null) {
            return;
        }
        ItemInstance item = inventory.ItemList[CurrentItemIndex] as ItemInstance;
        character.ApplyItem(item.Item);
        if(item.Count > 1) {
            item.Count -= 1;
        }
        else {
            inventory.ItemList.Remove(item);
        }
    }
}
