/*
 * Switches between four shop panels and tracks the shown one with four public flags. Each
 * shopUIxOn call first hides the panel whose flag is set, then shows its own panel and sets its
 * own flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class shopMenu : MonoBehaviour
{
    public GameObject shopUI1;
    public GameObject shopUI2;
    public GameObject shopUI3;
    public GameObject shopUI4;

    public bool shopUI2true;
    public bool shopUI3true;
    public bool shopUI4true;
    public bool shopUI1true;

    /// <summary>
    /// Checks the flags in order from 1 to 4, then hides and clears only the first one set. If
    /// several are set, for instance from the Inspector, the rest stay shown; if none are set,
    /// nothing changes.
    /// </summary>
    public void enableShopUI()
    {
        if(shopUI1true)
        {
            shopUI1.gameObject.SetActive(false);
            shopUI1true = false;
        }
       
        else if(shopUI2true)
        {
            shopUI2.gameObject.SetActive(false);
            shopUI2true = false;
        }
        
        else if(shopUI3true)
        {
            shopUI3.gameObject.SetActive(false);
            shopUI3true = false;
        }
        
        else if(shopUI4true)
        {
            shopUI4.gameObject.SetActive(false);
            shopUI4true = false;
        }
    }

    public void shopUI1On ()
    {
        enableShopUI();
        // Because hiding comes before showing, calling the same method twice hides and reshows its
        // panel, which ends active and flagged.
        shopUI1.gameObject.SetActive(true);
        shopUI1true = true;
    }

    public void shopUI2On()
    {
        enableShopUI();
        shopUI2.gameObject.SetActive(true);
        shopUI2true = true;
    }

    public void shopUI3On()
    {
        enableShopUI();
        shopUI3.gameObject.SetActive(true);
        shopUI3true = true;
    }

    public void shopUI4On()
    {
        enableShopUI();
        shopUI4.gameObject.SetActive(true);
        shopUI4true = true;
    }
}
