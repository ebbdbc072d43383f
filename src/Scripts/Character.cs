using UnityEngine;

// This scriptable object holds the information of every character
[CreateAssetMenu(fileName = "Character")]
public class Character : ScriptableObject
{
    /// <summary>
    /// Index 0 is the ruby price and index 1 the gold price. Both entries must exist.
    /// </summary>
    public int[] Cost_in_Shop;

    // attributes
    public string Name;
    public Sprite Image;
    public Sprite Close_Up_Image;
    public int Health;
    public int Max_Health;
    public int Level;
    public int XP;
    public int Attack;
    public int AttackLvl;
    public int Armor;
    public int ArmorLvl;
}
