/*
 * Switches the main menu panels by toggling their GameObjects. goToTavern acts as the reset,
 * showing the tavern and hiding all five other panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class mainMenu : MonoBehaviour
{
    public GameObject tavernUI;
    public GameObject mainshopUI;
    public GameObject leaderbordsUI;
    public GameObject dungeonsUI;
    public GameObject charaSelecUI;
    public GameObject clansUI;
    

    public void goToTavern()
    {
        tavernUI.gameObject.SetActive(true);
        mainshopUI.gameObject.SetActive(false);
        leaderbordsUI.gameObject.SetActive(false);
        dungeonsUI.gameObject.SetActive(false);
        charaSelecUI.gameObject.SetActive(false);
        clansUI.gameObject.SetActive(false);
    }

    public void goToShop()
    {
        // Each goTo method other than goToTavern shows only its own panel and hides the tavern,
        // leaving the other panels as they were. Moving between two of these panels without
        // passing the tavern therefore leaves both active.
        mainshopUI.gameObject.SetActive(true);
        tavernUI.gameObject.SetActive(false);
    }

    public void goToLeaderbords()
    {
        leaderbordsUI.gameObject.SetActive(true);
        tavernUI.gameObject.SetActive(false);
    }

    public void goToClans()
    {
        clansUI.gameObject.SetActive(true);
        tavernUI.gameObject.SetActive(false);
    }

    public void goToDungeons()
    {
        dungeonsUI.gameObject.SetActive(true);
        tavernUI.gameObject.SetActive(false);
    }

    public void goToChara()
    {
        charaSelecUI.gameObject.SetActive(true);
        tavernUI.gameObject.SetActive(false);
    }

}
