using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pause-time shop. Start freezes game time and Exit restores it; the player is always the source
/// side, the shop inventory the target.
/// </summary>
public class ShopScreen : MonoBehaviour
{
	public Character SourceCharacter;

	public Inventory SourceInventory;
	public Character TargetCharacter;
	public Inventory TargetInventory;
	public int CurrentItemIndex = 0;
	public bool BuyMode = true;
	[HideInInspector]
	public int Count = 1;
	public int CurrentPanel = 1;

	public Transform BuyPanel;
	public Transform SellPanel;
	public Text MoneyText;
	public Text CountText;
	public Text CostText;
	public Button TransactionButton;

	public RectTransform PanelOrder;

	// Use this for initialization
	void Start ()
	{
		// Game time stays frozen until Exit sets the time scale back to 1.
		Time.timeScale = 0;
		GameManager.InShop = true;
		SourceCharacter = Player.instance.GetComponent<Character>();
		SourceInventory = Player.instance.GetComponent<Inventory>();
		BroadcastMessage("SetPlayer",SourceCharacter);
		SellPanel.BroadcastMessage("SetInventory", SourceInventory);	
		SellPanel.gameObject.SetActive(false);
	}

	public void PreviousPanel()
	{
	}	

	public void SetCharacter(Inventory target)
	{
		TargetInventory = target;
		BuyPanel.BroadcastMessage("SetInventory",TargetInventory);	
	}
	
	// Update is called once per frame
	void Update ()
	{
		//Exit with Escape
		if(Input.GetKeyUp(KeyCode.Escape)){ Exit(); }


		MoneyText.text = "" + SourceInventory.Money;	

		CountText.text = "" + Count;
	}

	public void ChangeCount(int amt)
	{
		SetCount(Count+amt);
	}

	public void ItemPressed()
	{ SetCount(1); }

	public void SetCount(int NewCount)
	{
		int Max=-1;
		if(BuyMode){
			ItemInstance item = TargetInventory.ItemList[CurrentItemIndex] as ItemInstance;

			//Max number = Number they can afford
			Max = Mathf.FloorToInt(SourceInventory.Money / item.Item.Price);
			//Limited by amount available actually
			if(item.Count > 0) Max = Mathf.Min(Max,item.Count);

			Count = Mathf.Clamp(NewCount,0,Max);

			CostText.text = "" + (Count * item.Item.Price);
		}
		else{
			ItemInstance item = SourceInventory.ItemList[CurrentItemIndex] as ItemInstance;

			//Max number = Number they have
			Max = item.Count;

			Count = Mathf.Clamp(NewCount,0,Max);

			// The per-unit sell price is floored before multiplying, e.g. price 15 and ratio 0.5
			// give 7 each, so 3 units give 21.
			CostText.text = "" + (Count * Mathf.FloorToInt(item.Item.Price * item.Item.SellRatio));
		}

	}

	public void Exit()
	{
		Time.timeScale = 1;
		// Destroy takes effect at end of frame, so the flag below is still cleared.
		Destroy(gameObject);
		GameManager.InShop = false;
	}

	public void TrasnactionButton()
	{
		if(BuyMode) BuyItem();
		else SellItem();
	}

	public void SetCurrent(int current)
	{
		CurrentItemIndex = current;
		Count = 1;
		// Runs through SetCount so Count is clamped against the new item and the cost text is
		// refreshed.
		ChangeCount(0);
	}

	public void SellItem()
	{
		// The last entry's whole stack may have been sold already, leaving no item at the index.
		if(CurrentItemIndex >= SourceInventory.ItemList.Count) return;
		ItemInstance item = SourceInventory.ItemList[CurrentItemIndex] as ItemInstance;

		// Selling the whole stack removes the entry instead of leaving a zero count; a Count left
		// from the other mode sells no more than the stack holds.
		if(item.Count > Count)
		{
			item.Count -= Count;
		}
		else
		{
			Count = item.Count;
			SourceInventory.ItemList.Remove(item);
		}

		TargetInventory.AddItem(new ItemInstance(item.Item,Count));

		SourceInventory.Money += Mathf.FloorToInt(item.Item.Price * item.Item.SellRatio) * Count;
	}

	public void BuyItem()
	{
		// The last entry's whole stock may have been bought already, leaving no item at the index.
		if(CurrentItemIndex >= TargetInventory.ItemList.Count) return;
		ItemInstance item = TargetInventory.ItemList[CurrentItemIndex] as ItemInstance;

		// Total cost is checked again because money can change after SetCount clamped Count.
		if(SourceInventory.Money >= item.Item.Price * Count)
		{
			// Stock of -1 means unlimited, so the shop entry is left untouched.
			if(item.Count > -1)
			{
				if(item.Count > Count)
				{
					item.Count -= Count;
				}
				else
				{
					Count = item.Count;
					TargetInventory.ItemList.Remove(item);
				}
			}

			SourceInventory.AddItem(new ItemInstance(item.Item,Count));

			SourceInventory.Money -= item.Item.Price * Count;
		}
	}

	public void SwitchToBuy()
	{
		BuyMode = true;
		BuyPanel.gameObject.SetActive(true);
		SellPanel.gameObject.SetActive(false);
		TransactionButton.GetComponentInChildren<Text>().text = "Buy";
	}

	public void SwitchToSell()
	{
		BuyMode = false;
		BuyPanel.gameObject.SetActive(false);
		SellPanel.gameObject.SetActive(true);
		TransactionButton.GetComponentInChildren<Text>().text = "Sell";
	}

}
