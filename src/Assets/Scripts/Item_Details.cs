/*
 * Drives the expanded item panel that Item_Small.Get_Details instantiates. Start fills its texts,
 * image and price buttons from the fields the tile copied in. The purchase methods spend currency
 * through the shared FloorManager, save, mark the shop tile sold out and then close the panel.
 * Hard_Currency_Purchase branches on the active scene and on a list of item codes that skip the
 * inventory and call FloorManager's life-stone or boost updaters instead. Soft_Currency_Purchase
 * spends in-loop gold and refuses new item names once the inventory is over six entries.
 * Close_Item shrinks the panel over 0.3 s and destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class Item_Details : MonoBehaviour
{
    /// <summary>
    /// These hidden fields are filled by Item_Small.Get_Details right after Instantiate, so they
    /// are already set when Start runs on a later frame.
    /// </summary>
    [HideInInspector] public FloorManager Floor_Script_Ref;
    [HideInInspector] public Item Displayed_Item;
    /// <summary>
    /// Quantity bought in one purchase. Displayed totals and most charges are multiplied by it, and
    /// a value of 0 blanks the "x" label.
    /// </summary>
    [HideInInspector] public int Amount_on_Sale;
    [HideInInspector] public bool For_Sale;
    /// <summary>
    /// SoldOut is the tile's overlay and Small_item is the tile itself; Item_SoldOut either hides
    /// the tile or shows the overlay.
    /// </summary>
    [HideInInspector] public GameObject SoldOut;
    [HideInInspector] public GameObject Small_item;
    /// <summary>
    /// Read only on the non-sale path in Basic_Scene, after the item has been activated.
    /// </summary>
    public Small_inventory SmallRef;
    /// <summary>
    /// Start expects this index layout: 0 name, 1 quantity, 2 description, 3 power, 4 soft total, 5
    /// hard total.
    /// </summary>
    public TextMeshProUGUI[] Differents_Texts;
    /// <summary>
    /// Price button groups: index 0 is shown for items with a soft price, and index 1 is shown when
    /// the soft price is 0 or, in Basic_Scene, as the USE button.
    /// </summary>
    public GameObject[] Different_Moneys;
    public Image Item_Img;

    void Start()
    {
        Differents_Texts[0].text = Displayed_Item.Name;
        // A quantity of 0 leaves the label blank instead of showing "x0".
        if (Amount_on_Sale == 0)
        {
            Differents_Texts[1].text = "";
        }
        else
        {
            Differents_Texts[1].text = "x" + Amount_on_Sale;
        }
        Differents_Texts[2].text = Displayed_Item.Description;
        Differents_Texts[3].text = Displayed_Item.Power;
        // Totals are unit price times quantity: Soft_Price 40 with Amount_on_Sale 3 shows 120, and
        // quantity 0 shows 0 for both.
        Differents_Texts[4].text = "" + (Displayed_Item.Soft_Price * Amount_on_Sale);
        Differents_Texts[5].text = "" + (Displayed_Item.Hard_Price * Amount_on_Sale);
        Item_Img.sprite = Displayed_Item.Image;
        // Only the item with code "009" keeps the image's assigned material; for every other item
        // the material is cleared and the Image falls back to its default.
        if (Displayed_Item.Code != "009")
        {
            Item_Img.material = null;
        }

        // An item that is not for sale hides every price group. In Basic_Scene, group 1 is reshown
        // as a bare USE button with its icon and price text cleared, and with For_Sale false
        // Hard_Currency_Purchase takes its activate path.
        if (!For_Sale)
        {
            foreach (GameObject GO in Different_Moneys)
            {
                GO.SetActive(false);
            }
            if (SceneManager.GetActiveScene().name == "Basic_Scene")
            {
                Different_Moneys[1].SetActive(true);
                Different_Moneys[1].GetComponentInChildren<Image>().enabled = false;
                Different_Moneys[1].GetComponentInChildren<TextMeshProUGUI>().text = "";
                Different_Moneys[1].GetComponentInChildren<Button>().GetComponentInChildren<TextMeshProUGUI>().text = "USE";
            }
        }
        else
        {
            // An item for sale shows exactly one group: the hard group when the soft price is 0,
            // otherwise the soft group, even if a hard price is also set.
            if (Displayed_Item.Soft_Price == 0)
            {
                Different_Moneys[0].SetActive(false);
                Different_Moneys[1].SetActive(true);
            }
            else
            {
                Different_Moneys[1].SetActive(false);
                Different_Moneys[0].SetActive(true);
            }
        }

    }

    /// <summary>
    /// The shrink from scale 1 to 0 and the destroy delay both use 0.3 s, so the object is removed
    /// at about the moment the animation ends.
    /// </summary>
    public void Close_Item()
    {
        StartCoroutine(Scale_Item(gameObject, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0.3f, 1f, true));
        StartCoroutine(WaitToDestroy(gameObject, 0.3f));
    }

    /// <summary>
    /// Progress i grows by deltaTime * Speed / time each frame, so time 0.3 and Speed 1 give a rate
    /// of about 3.33 and finish in about 0.3 s. The last step can push i past 1, but Vector3.Lerp
    /// clamps t to 0..1, so the final scale is exactly the endpoint. Backwards swaps the endpoints,
    /// so a=0, b=1 shrinks the object from 1 to 0.
    /// </summary>
    public IEnumerator Scale_Item(GameObject Object, Vector3 a, Vector3 b, float time, float Speed, bool Backwards)
    {
        float i = 0.0f;
        float rate = (1.0f / time) * Speed;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            if (Backwards)
            {
                Object.transform.localScale = Vector3.Lerp(b, a, i);
            }
            else
            {
                Object.transform.localScale = Vector3.Lerp(a, b, i);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Deferring Destroy by the delay lets the shrink coroutine run before the object disappears.
    /// </summary>
    IEnumerator WaitToDestroy(GameObject Destroyed, float Time_delay)
    {
        yield return new WaitForSeconds(Time_delay);
        Destroy(Destroyed);
    }

    /// <summary>
    /// Charges hard currency, or on the non-sale path in Basic_Scene uses an owned item. Every
    /// branch that passes the funds check calls Close_Item, even when Verify_Inventory fails and
    /// nothing is bought. The insufficient-funds branch instead leaves this panel open and shows a
    /// popup linked back to it.
    /// </summary>
    public void Hard_Currency_Purchase()
    {
        Scene S = SceneManager.GetActiveScene();
        // In Basic_Scene, sale items are checked against the in-game ruby balance; other scenes
        // use ShareGold_or_Ruby(false) for both the check and the charges.
        if(S.name == "Basic_Scene")
        {
            if (For_Sale)
            {
                // The check uses the full total: Hard_Price 20 with Amount_on_Sale 5 needs a
                // balance of at least 100.
                if (Floor_Script_Ref.Share_InGameRuby() >= Displayed_Item.Hard_Price*Amount_on_Sale)
                {
                    if (Floor_Script_Ref.Verify_Inventory(Amount_on_Sale, Displayed_Item))
                    {
                        // The listed codes skip Add_Item_To_List. Each deducts a single Hard_Price
                        // from the ShareGold_or_Ruby(false) balance, not the quantity total, and
                        // then calls the matching FloorManager updater with the number shown.
                        if(Displayed_Item.Code == "009")
                        {
                            // Code "009" raises the life-stone count by exactly one, whatever
                            // Amount_on_Sale is.
                            Floor_Script_Ref.Update_LifeStone_Count(Floor_Script_Ref.Share_Amount_LifeStones() + 1);
                            Floor_Script_Ref.Update_Gold_or_Ruby(false, Floor_Script_Ref.ShareGold_or_Ruby(false) - Displayed_Item.Hard_Price);
                        }
                        else if (Displayed_Item.Code == "Drop2")
                        {
                            Floor_Script_Ref.Update_Gold_or_Ruby(false, Floor_Script_Ref.ShareGold_or_Ruby(false) - Displayed_Item.Hard_Price);
                            Floor_Script_Ref.Update_Luck_Boost(true, 3);
                        }
                        else if (Displayed_Item.Code == "Gold3")
                        {
                            Floor_Script_Ref.Update_Gold_or_Ruby(false, Floor_Script_Ref.ShareGold_or_Ruby(false) - Displayed_Item.Hard_Price);
                            Floor_Script_Ref.Update_Gold_Boost(true, 7);
                        }
                        else if (Displayed_Item.Code == "Gold2")
                        {
                            Floor_Script_Ref.Update_Gold_or_Ruby(false, Floor_Script_Ref.ShareGold_or_Ruby(false) - Displayed_Item.Hard_Price);
                            Floor_Script_Ref.Update_Gold_Boost(true, 3);
                        }
                        else if (Displayed_Item.Code == "Gold1")
                        {
                            Floor_Script_Ref.Update_Gold_or_Ruby(false, Floor_Script_Ref.ShareGold_or_Ruby(false) - Displayed_Item.Hard_Price);
                            Floor_Script_Ref.Update_Gold_Boost(true, 1);
                        }
                        else if (Displayed_Item.Code == "XP3")
                        {
                            Floor_Script_Ref.Update_Gold_or_Ruby(false, Floor_Script_Ref.ShareGold_or_Ruby(false) - Displayed_Item.Hard_Price);
                            Floor_Script_Ref.Update_XP_Boost(true, 7);
                        }
                        else if (Displayed_Item.Code == "XP2")
                        {
                            Floor_Script_Ref.Update_Gold_or_Ruby(false, Floor_Script_Ref.ShareGold_or_Ruby(false) - Displayed_Item.Hard_Price);
                            Floor_Script_Ref.Update_XP_Boost(true, 3);
                        }
                        else if (Displayed_Item.Code == "XP1")
                        {
                            Floor_Script_Ref.Update_Gold_or_Ruby(false, Floor_Script_Ref.ShareGold_or_Ruby(false) - Displayed_Item.Hard_Price);
                            Floor_Script_Ref.Update_XP_Boost(true, 1);
                        }
                        else
                        {
                            // Ordinary items are added in the bought quantity, and the full
                            // quantity total is taken from the in-game ruby balance that was
                            // checked above.
                            Floor_Script_Ref.Add_Item_To_List(Amount_on_Sale, Displayed_Item);
                            Floor_Script_Ref.Update_InGameRuby(Floor_Script_Ref.Share_InGameRuby() - Displayed_Item.Hard_Price * Amount_on_Sale);
                        }
                        // Reached only after a successful purchase. The save goes through the
                        // static FloorManager.instance rather than Floor_Script_Ref.
                        FloorManager.instance.DefaultSave();
                        Item_SoldOut();
                    }
                    else
                    {
                        //The item was not added because there is no space in the inventory. Tell the player.
                        print("Not enough space");
                    }
                    // Runs both after a purchase and after an inventory-full refusal.
                    Close_Item();
                }
                else//Notify user the purchase is not possible
                {
                    // The popup is instantiated under this panel, then reparented to the canvas
                    // and centred. It receives the hard-currency flag and back-references to this
                    // panel and the FloorManager, then grows from scale 0 through
                    // FloorManager.Scale_Item.
                    GameObject Insufficient = Instantiate(Floor_Script_Ref.Insufficient_Funds_Prefab, transform);
                    Insufficient.transform.SetParent(Floor_Script_Ref.Canvas_Ref.transform);
                    Insufficient.transform.localPosition = new Vector3(0f, 0f, 0f);
                    Insufficient.GetComponent<NotEnoughMoney>().HardCurrencyPurchase = true;
                    Insufficient.GetComponent<NotEnoughMoney>().Previous_Item = this;
                    Insufficient.GetComponent<NotEnoughMoney>().FloorRef = Floor_Script_Ref;
                    StartCoroutine(Floor_Script_Ref.Scale_Item(Insufficient, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 0f), 0.3f, 1f, false));
                }
            }
            else
            {
                // With For_Sale false in Basic_Scene the button acts as USE: FloorManager
                // activates the item, the panel closes, and SmallRef.Remove_Item is called.
                FloorManager.instance.Activate_Item(Displayed_Item);
                Close_Item();
                SmallRef.Remove_Item();
            }
        }
        else
        {
            // The same code list is handled as in Basic_Scene, but here the check and every
            // deduction use ShareGold_or_Ruby(false).
            if (Floor_Script_Ref.ShareGold_or_Ruby(false) >= Displayed_Item.Hard_Price * Amount_on_Sale)
            {
                if (Floor_Script_Ref.Verify_Inventory(Amount_on_Sale, Displayed_Item))
                {
                    if(Displayed_Item.Code == "009")
                    {
                        Floor_Script_Ref.Update_LifeStone_Count(Floor_Script_Ref.Share_Amount_LifeStones()+1);
                        Floor_Script_Ref.Update_Gold_or_Ruby(false, Floor_Script_Ref.ShareGold_or_Ruby(false) - Displayed_Item.Hard_Price);
                    }
                    else if (Displayed_Item.Code == "Drop2")
                    {
                        Floor_Script_Ref.Update_Gold_or_Ruby(false, Floor_Script_Ref.ShareGold_or_Ruby(false) - Displayed_Item.Hard_Price);
                        Floor_Script_Ref.Update_Luck_Boost(true, 3);
                    }
                    else if (Displayed_Item.Code == "Gold3")
                    {
                        Floor_Script_Ref.Update_Gold_or_Ruby(false, Floor_Script_Ref.ShareGold_or_Ruby(false) - Displayed_Item.Hard_Price);
                        Floor_Script_Ref.Update_Gold_Boost(true, 7);
                    }
                    else if (Displayed_Item.Code == "Gold2")
                    {
                        Floor_Script_Ref.Update_Gold_or_Ruby(false, Floor_Script_Ref.ShareGold_or_Ruby(false) - Displayed_Item.Hard_Price);
                        Floor_Script_Ref.Update_Gold_Boost(true, 3);
                    }
                    else if (Displayed_Item.Code == "Gold1")
                    {
                        Floor_Script_Ref.Update_Gold_or_Ruby(false, Floor_Script_Ref.ShareGold_or_Ruby(false) - Displayed_Item.Hard_Price);
                        Floor_Script_Ref.Update_Gold_Boost(true, 1);
                    }
                    else if (Displayed_Item.Code == "XP3")
                    {
                        Floor_Script_Ref.Update_Gold_or_Ruby(false, Floor_Script_Ref.ShareGold_or_Ruby(false) - Displayed_Item.Hard_Price);
                        Floor_Script_Ref.Update_XP_Boost(true, 7);
                    }
                    else if (Displayed_Item.Code == "XP2")
                    {
                        Floor_Script_Ref.Update_Gold_or_Ruby(false, Floor_Script_Ref.ShareGold_or_Ruby(false) - Displayed_Item.Hard_Price);
                        Floor_Script_Ref.Update_XP_Boost(true, 3);
                    }
                    else if (Displayed_Item.Code == "XP1")
                    {
                        Floor_Script_Ref.Update_Gold_or_Ruby(false, Floor_Script_Ref.ShareGold_or_Ruby(false) - Displayed_Item.Hard_Price);
                        Floor_Script_Ref.Update_XP_Boost(true, 1);
                    }
                    else
                    {
                        // Ordinary items deduct the full quantity total from the same balance, for
                        // example 20 x 5 = 100.
                        Floor_Script_Ref.Add_Item_To_List(Amount_on_Sale, Displayed_Item);
                        Floor_Script_Ref.Update_Gold_or_Ruby(false, Floor_Script_Ref.ShareGold_or_Ruby(false) - Displayed_Item.Hard_Price * Amount_on_Sale);
                    }
                    FloorManager.instance.DefaultSave();
                    Item_SoldOut();
                }
                else
                {
                    //The item was not added because there is no space in the inventory. Tell the player.
                    print("Not enough space");
                }
                Close_Item();
            }
            else//Notify user the purchase is not possible
            {
                // Same popup setup as the Basic_Scene branch, flagged as a hard-currency
                // shortfall.
                GameObject Insufficient = Instantiate(Floor_Script_Ref.Insufficient_Funds_Prefab, transform);
                Insufficient.transform.SetParent(Floor_Script_Ref.Canvas_Ref.transform);
                Insufficient.transform.localPosition = new Vector3(0f, 0f, 0f);
                Insufficient.GetComponent<NotEnoughMoney>().HardCurrencyPurchase = true;
                Insufficient.GetComponent<NotEnoughMoney>().Previous_Item = this;
                Insufficient.GetComponent<NotEnoughMoney>().FloorRef = Floor_Script_Ref;
                StartCoroutine(Floor_Script_Ref.Scale_Item(Insufficient, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 0f), 0.3f, 1f, false));
            }
        }
    }

    /// <summary>
    /// Spends in-loop gold on the quantity total. Once the inventory has more than six entries
    /// (seven or more), a purchase goes through only if an entry already equals the item's Name.
    /// Otherwise the panel closes and nothing is bought or charged.
    /// </summary>
    public void Soft_Currency_Purchase()
    {
        // For example, Soft_Price 50 and Amount_on_Sale 3 need at least 150 in-loop gold.
        if(Floor_Script_Ref.Share_InLoop_Gold() >= Displayed_Item.Soft_Price * Amount_on_Sale)
        {
            if(Floor_Script_Ref.Share_Inventory().Count > 6)
            {
                bool Same_Item = false;
                // Matching compares inventory strings with Name, not Code, and scans the whole
                // list even after a hit.
                foreach(string S in Floor_Script_Ref.Share_Inventory())
                {
                    if(S == Displayed_Item.Name)
                    {
                        Same_Item = true;
                    }
                }
                if (Same_Item)
                {
                    // The (int) cast drops any fractional part of the balance before the total is
                    // subtracted.
                    Floor_Script_Ref.Update_InLoopGold((int)Floor_Script_Ref.Share_InLoop_Gold() - (Displayed_Item.Soft_Price * Amount_on_Sale));
                    Floor_Script_Ref.Add_Item_To_List(Amount_on_Sale, Displayed_Item);
                    FloorManager.instance.DefaultSave();
                    Item_SoldOut();
                    Close_Item();
                }
                else
                {
                    Close_Item();
                }
            }
            else
            {
                Floor_Script_Ref.Update_InLoopGold((int)Floor_Script_Ref.Share_InLoop_Gold() - (Displayed_Item.Soft_Price * Amount_on_Sale));
                Floor_Script_Ref.Add_Item_To_List(Amount_on_Sale, Displayed_Item);
                FloorManager.instance.DefaultSave();
                Item_SoldOut();
                Close_Item();
            }
        }
        else
        {
            //Notify user the purchase is not possible
            GameObject Insufficient = Instantiate(Floor_Script_Ref.Insufficient_Funds_Prefab, transform);
            Insufficient.transform.SetParent(Floor_Script_Ref.Canvas_Ref.transform);
            Insufficient.transform.localPosition = new Vector3(0f, 0f, 0f);
            // false marks this popup as a soft-currency shortfall, unlike the two hard-currency
            // popups.
            Insufficient.GetComponent<NotEnoughMoney>().HardCurrencyPurchase = false;
            Insufficient.GetComponent<NotEnoughMoney>().Previous_Item = this;
            Insufficient.GetComponent<NotEnoughMoney>().FloorRef = Floor_Script_Ref;
            StartCoroutine(Floor_Script_Ref.Scale_Item(Insufficient, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 0f), 0.3f, 1f, false));
        }
    }

    /// <summary>
    /// Does nothing for items whose Power text is exactly "(does not stack)". Otherwise, when the
    /// tile's FloorManager reports In_Shop and the scene is not EloShop, the tile is hidden and a
    /// buy bonus is applied. In EloShop, or outside the shop, the tile stays and its SoldOut
    /// overlay is shown.
    /// </summary>
    public void Item_SoldOut()
    {
        if (Displayed_Item.Power != "(does not stack)")
        {
            if (Small_item.GetComponent<Item_Small>().Floor_Script_Ref.In_Shop)
            {
                if (SceneManager.GetActiveScene().name != "EloShop")
                {
                    Small_item.SetActive(false);
                    if (FloorManager.instance.ShareBuyBoost() > 0)
                    {
                        // The bonus is 2% of ShareBuyBoost, truncated: a value of 150 gives 3, and
                        // any value below 50 gives 0.
                        FloorManager.instance.Update_AttackDefence((int)(0.02 * FloorManager.instance.ShareBuyBoost()), true, true);
                    }
                }
                else
                {
                    SoldOut.SetActive(true);
                }
            }
            else
            {
                SoldOut.SetActive(true);
            }
        }
    }

}
