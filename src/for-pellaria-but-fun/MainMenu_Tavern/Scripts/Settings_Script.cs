/*
 * Holds only a reference to the settings tab's background image object; it has no behaviour.
 */
using UnityEngine;

public class Settings_Script : MonoBehaviour
{
    public GameObject Background_Img;
}
