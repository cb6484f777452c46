using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One inventory slot; it redraws from the item at its index every frame.
/// </summary>
public class ItemButton : MonoBehaviour {

    private int index;
    public Inventory inventory;
    public Image Icon;
    public Text Count;
    private Transform infoPanel;
    private Transform Menu;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
        // Slots past the end of the list or holding null are blanked and made non-interactable.
        if(index < inventory.ItemList.Count && inventory.ItemList[index] != null) {
            ItemInstance instance = inventory.ItemList[index] as ItemInstance;
            GetComponentInChildren<Text>().text = instance.Item.Name;
            GetComponent<Button>().interactable = true;
            // The parent canvas is stored here, so SendInfo relies on Update having shown an item
            // first.
            Menu = GetComponentInParent<Canvas>().transform;
            if(instance.Item.CanStack)
                Count.text = "" + instance.Count;
            else
                Count.text = "";
            if(instance.Item.Icon != null){
                Icon.sprite = instance.Item.Icon;
            }
        }
        else {
            GetComponentInChildren<Text>().text = "";
            GetComponent<Button>().interactable = false;
            Count.text = "";
            // The emptied slot drops the old item's icon, where it has an icon image.
            if(Icon != null) {
                Icon.sprite = null;
            }
        }
	}

    public void SendInfo() {
        if(inventory.ItemList[index] != null)
            infoPanel.BroadcastMessage("SetText", (inventory.ItemList[index] as ItemInstance).Item.Name);
        // Tells the canvas an item was pressed, through its ItemPressed handler.
        Menu.gameObject.SendMessage("ItemPressed");

    }

    public void Select() {
        // Reports this slot's index through SetCurrent to its parent and the screens above it, such
        // as the ShopScreen above its Buy and Sell panels.
        transform.parent.SendMessageUpwards("SetCurrent", index);
    }

    public void SetInventory(Inventory i) {
        inventory = i;
    }

    public void SetIndex(int i) {
        index = i;
    }

    public void SetInfoPanel(Transform p) {
        infoPanel = p;
    }
}
