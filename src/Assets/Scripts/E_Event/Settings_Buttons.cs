/*
 * Opens a settings tab: clones Bigger_Settings_Tab under Canvas_Ref and places it at the canvas's
 * local origin.
 */
using UnityEngine;

public class Settings_Buttons : MonoBehaviour
{
    public GameObject Canvas_Ref;
    public GameObject Bigger_Settings_Tab;

    public void OpenSettings()
    {
        GameObject New_Settings_Tab = Instantiate(Bigger_Settings_Tab, Canvas_Ref.transform);
        New_Settings_Tab.transform.localPosition = new Vector3(0, 0, 0);
    }
}
