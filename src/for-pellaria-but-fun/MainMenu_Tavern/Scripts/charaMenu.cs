/*
 * Toggles between two character panels: each method shows one and hides the other, so after any
 * call exactly one of the pair is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class charaMenu : MonoBehaviour
{
    public GameObject GoldSeekerUI;
    public GameObject AdventurerUI;

    public void GoldSeekerOn()
    {
        GoldSeekerUI.gameObject.SetActive(true);
        AdventurerUI.gameObject.SetActive(false);
    }

    public void AdventurerOn()
    {
        AdventurerUI.gameObject.SetActive(true);
        GoldSeekerUI.gameObject.SetActive(false);
    }
}
