/*
 * Plain data class grouping an enemy's health, damage, sprite, level and loot amount.
 */
using UnityEngine;

public class Enemy 
{
    public int HP;
    public int Damage;
    public Sprite Artwork;
    public int Level;
    public int Loot;
}
