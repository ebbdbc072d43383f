/*
 * Runs a pop-up that closes the purchase panel that opened it, then shrinks and destroys itself,
 * and can send the player on to the hard-currency shop. FloorRef, and one of the two Previous_
 * fields, must be set before Close_Tab or BuyHardCurrency runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class NotEnoughMoney : MonoBehaviour
{
    public GameObject Hard_currencyButton;
    
    [HideInInspector] public FloorManager FloorRef;

    [HideInInspector] public bool HardCurrencyPurchase;

    [HideInInspector] public Character_Buy_Details Previous_Chara_Item;

    [HideInInspector] public Item_Details Previous_Item;

    // Start is called before the first frame update
    void Start()
    {
        Hard_currencyButton.SetActive(HardCurrencyPurchase);

        // This scene check runs after the flag above, so it alone decides whether the button
        // shows: hidden in Basic_Scene and shown in any other scene.
        if (SceneManager.GetActiveScene().name == "Basic_Scene")
        {
            Hard_currencyButton.SetActive(false); 
        }
        else
        {
            Hard_currencyButton.SetActive(true);
        }
    }

    public void Close_Tab()
    {
        // Previous_Item is closed only when no character purchase is set.
        if(Previous_Chara_Item == null)
        {
            Previous_Item.Close_Item();
        }
        else
        {
            Previous_Chara_Item.CloseBuy_Character();
        }

        StartCoroutine(FloorRef.Scale_Item(gameObject, new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0.3f, 1.0f, true));

        // The destroy delay equals the 0.3 second time given to the shrink.
        StartCoroutine(WaitToDestroy(gameObject, 0.3f));

    }

    public void BuyHardCurrency()
    {
        Close_Tab();
        FloorRef.OutloopRef.Open_Shop_Purchase();
    }

    IEnumerator WaitToDestroy(GameObject Destroyed, float Time_delay)
    {
        yield return new WaitForSeconds(Time_delay);

        Destroy(Destroyed);
    }
}
