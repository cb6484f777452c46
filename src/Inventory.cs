/*
 * Holds money and an untyped item list seeded from StartingInventory in Start. AddItem adds the
 * count of an incoming item to the first existing entry that compares equal and can stack, and
 * otherwise appends it as a new entry.
 */
using System.Collections;
using UnityEngine;

public class Inventory : MonoBehaviour {
	public int Money;
	public ItemInstance[] StartingInventory = new ItemInstance[10];
	public ArrayList ItemList = new ArrayList ();
	// Use this for initialization
	void Start () {
		// Null starting slots are copied too, so empty entries stay in the list as nulls that
		// AddItem skips when merging.
		for (int i = 0; i < StartingInventory.Length; i++) {
			ItemList.Add (StartingInventory [i]);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public bool AddItem(ItemBase Item)
	{
		// A bare item is wrapped as a stack of one before merging.
		return AddItem (new ItemInstance (Item, 1));
	}

	public bool AddItem(ItemInstance Item)
	{
		int Empty = -1;
		for (int i = 0; i < ItemList.Count; i++) {
			ItemInstance inst = ItemList [i] as ItemInstance;
			if (inst == null && Empty == -1) {
				Empty = i;

			} else if (inst != null && inst.Compare(Item) && inst.Item.CanStack) {
				inst.Count += Item.Count;
				return true;
			}
			
		}
		ItemList.Add (Item);
		return true;
	}

	public void GetSubList(ItemType type)
	{
	}
}
