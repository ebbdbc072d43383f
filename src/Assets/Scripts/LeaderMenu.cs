/*
 * Shows either the solo or the coop panel, always hiding the other one.
 */
using UnityEngine;


public class LeaderMenu : MonoBehaviour
{
    public GameObject coopUI;
    public GameObject soloUI;

    public void SoloOn()
    {
        soloUI.gameObject.SetActive(true);
        coopUI.gameObject.SetActive(false);
    }

    public void CoopOn()
    {
        coopUI.gameObject.SetActive(true);
        soloUI.gameObject.SetActive(false);
    }
}
