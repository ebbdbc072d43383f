/*
 * Holds four Character references assigned in the Inspector, and its Start does nothing.
 */
using UnityEngine;

public class Characters_Ref : MonoBehaviour
{
    public Character Adventurer;
    public Character TheQueen;
    public Character GoldSeeker;
    public Character Jester;
    void Start()
    {

    }
}
