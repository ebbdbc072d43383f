/*
 * Asset describing one reward; Rewards_Image matches its Rarity and Code against fixed strings.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Reward")]
public class Rewards : ScriptableObject
{
    public string Name;

    public string Code;

    public Sprite Image;

    public string Description;

    public string Rarity;
}
