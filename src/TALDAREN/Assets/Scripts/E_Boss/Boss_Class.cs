/*
 * A plain data object holding a boss's name, hit points and damage values.
 */
using UnityEngine;

public class Boss_Class 
{
    public string Name;
    public int Hp;
    public int Damage;
}
