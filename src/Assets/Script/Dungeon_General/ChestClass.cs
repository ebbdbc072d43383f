/*
 * Plain data class holding the one GameObject a chest gives as loot.
 */
using UnityEngine;

public class ChestClass 
{
    public GameObject Loot;
}
