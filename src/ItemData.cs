/*
 * Defines item templates, a static list to hold them, and owned instances that pair a template
 * with a count and extra properties. ItemProperty pairs a property type with a value and a
 * duration.
 */
using UnityEngine;
using System;

[Serializable]
public class ItemBase {
	public string Name;
	public Sprite Icon;
	public string Description;
	public ItemType Type;
	public bool CanStack;
	public int Price;
    public ItemProperty[] Properties = new ItemProperty[0];
    public float SellRatio = 0.5f;
    public bool CanSell = true;
}
public static class ItemDatabase {
    public static ItemBase[] ItemList;
    public static void InitializeItemDatabase() {
    }
}
[Serializable]
public class ItemInstance {
    public ItemBase Item;
    public int Count;
    public ItemProperty[] Enhancements = new ItemProperty[0];
    /// <summary>
    /// Count stays 0 with this overload.
    /// </summary>
    public ItemInstance(ItemBase Item) {
        this.Item = Item;
    }
    public ItemInstance(ItemBase Item, int count) {
        this.Item = Item;
        this.Count = count;
    }
    /// <summary>
    /// Two instances match when their templates share a Name, whatever their count or enhancements.
    /// </summary>
    public bool Compare(ItemInstance other) {
        if (Item.Name == other.Item.Name)
        {
            return true;
        }
        return false;
    }
}

[System.Serializable]
public struct ItemProperty {
    public ItemPropertyType Type;
    public float Value;
    public float Duration;
    /// <summary>
    /// Duration is stored as -1 when none is given.
    /// </summary>
    public ItemProperty(ItemPropertyType type, float val) {
        Type = type;
        Value = val;
        Duration = -1;
    }
    public ItemProperty(ItemPropertyType type, float val, float Duration) {
        this.Type = type;
        Value = val;
        this.Duration = Duration;
    }
}
