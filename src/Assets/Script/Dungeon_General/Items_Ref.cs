/*
 * Component holding seven public Item fields that Unity serializes, so each can be assigned in the
 * Inspector.
 */
using UnityEngine;

public class Items_Ref : MonoBehaviour
{
    public Item BerserkerPotion;

    public Item Bomb;

    public Item Bonfire;

    public Item ClearSightedPotion;

    public Item InvisiblityPotion;

    public Item Moms_Soup;

    public Item ValentineCake;
}
