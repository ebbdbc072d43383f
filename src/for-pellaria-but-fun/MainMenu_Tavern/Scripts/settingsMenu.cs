/*
 * Shows or hides a single settings panel; repeating either call has no further effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class settingsMenu : MonoBehaviour
{
    public GameObject settingsUI;
    
    public void settingsOn()
    {
        settingsUI.gameObject.SetActive(true);
    }

    public void settingsOff()
    {
        settingsUI.gameObject.SetActive(false);
    }
}
