using UnityEngine;

public class Settings_Buttons : MonoBehaviour
{
    public GameObject Canvas_Ref;
}
