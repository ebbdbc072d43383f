/*
 * Defines an asset type holding an artifact's display data, code, drop rate and character.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "Artifact")]

public class Artifact : ScriptableObject
{
    public string Name;
    public string Description;
    public Sprite Image;
    public string Code;
    [Range(0,100)]
    public int Drop_Rate;
    public string Character;

}
