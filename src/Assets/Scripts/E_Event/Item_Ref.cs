/*
 * Holds six Item references assigned in the Inspector, one per field.
 */
using UnityEngine;

public class Item_Ref : MonoBehaviour
{
    public Item BerserkerPotion;
    public Item Bomb;
    public Item ClearSight;
    public Item Invisiblity;
    public Item Moms_Soup;
    public Item ValentineCake;
}
