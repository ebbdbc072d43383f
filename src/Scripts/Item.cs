using UnityEngine;

/// <summary>
/// Lets Item assets be created from the editor's Create menu.
/// </summary>
[CreateAssetMenuAttribute(fileName = "Item")]

// Storage of shop and power up and player foundable items
public class Item : ScriptableObject
{
    public string Name;
    public string Description;
    public string Power;
    public Sprite Image;
    public string Code;
    public int MaxPerSlot;
    public int Soft_Price;
    public int Hard_Price;
}
