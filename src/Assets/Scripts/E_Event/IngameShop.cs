/*
 * Drives the in-run shop window. Start fills each slot with a random item and its stock, and
 * Update redraws gold, rubies, level, boost icons, the XP bar and the portrait from FloorManager
 * every frame. A reload button, shown only when the pocket shop flag is set, rerolls every slot.
 * Closing shrinks the window, then hides it and sets Alive again. FloorManaRef and Button_Settings
 * are hidden public fields that must be set before Start runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class IngameShop : MonoBehaviour
{
    [HideInInspector]
    public FloorManager FloorManaRef;

    public GameObject[] Items;
    public Item[] Different_Items;
    [HideInInspector]
    public GameObject Button_Settings;

    public TextMeshProUGUI Gold;
    public TextMeshProUGUI Ruby;
    public TextMeshProUGUI Level;
    public Image GoldBoost;
    public Image XPBoost;
    public Image LuckBoost;
    public Slider Slider_XP;
    public GameObject Img_Chara;
    public GameObject Reload_Shop;

    void Update()
    {
        Gold.text = FloorManaRef.Convert_Money_Text(FloorManaRef.Share_InLoop_Gold());
        Ruby.text = FloorManaRef.Convert_Money_Text(FloorManaRef.Share_InGameRuby());
        Level.text = FloorManaRef.Convert_Money_Text(FloorManaRef.Active_Character().Level);

        if(FloorManaRef.ShareGold_Boost())
        {
            GoldBoost.enabled = true;
        }
        else
        {
            GoldBoost.enabled = false;
        }

        if(FloorManaRef.ShareLuck_Boost())
        {
            LuckBoost.enabled = true;
        }
        else
        {
            LuckBoost.enabled = false;
        }

        if(FloorManaRef.ShareXP_Boost())
        {
            XPBoost.enabled = true;
        }
        else
        {
            XPBoost.enabled = false;
        }

        Slider_XP.minValue = 0;
        // The bar's maximum is level*15 + 115, for example 160 XP at level 3.
        Slider_XP.maxValue = (FloorManaRef.Active_Character().Level * 15) + 115;
        Slider_XP.value = FloorManaRef.Active_Character().XP;

        Img_Chara.GetComponent<Image>().sprite = FloorManaRef.Active_Character().Close_Up_Image;
    }

    void Start()
    {
        Button_Settings.GetComponent<Settings_Buttons>().Canvas_Ref = FloorManaRef.Canvas_Ref;

        Randomize_Items();

        if(FloorManaRef.SharePocketShop_Active())
        {
            Reload_Shop.SetActive(true);
        }
        else
        {
            Reload_Shop.SetActive(false);
        }
    }

    private void Randomize_Items()
    {
        foreach(GameObject Item_in_Shop in Items)
        {
            // Random.Range on ints excludes the upper bound, so every entry can be picked with
            // equal chance, and several slots may show the same item.
            Item_in_Shop.GetComponent<Item_Small>().Displayed_Item = Different_Items[Random.Range(0,Different_Items.Length)];
            Item_in_Shop.GetComponent<Item_Small>().Floor_Script_Ref = FloorManaRef;
            Item_in_Shop.GetComponent<Item_Small>().Canvas_Ref = FloorManaRef.Canvas_Ref;

            Determine_Quantity(Item_in_Shop.GetComponent<Item_Small>());

            Item_in_Shop.GetComponent<Item_Small>().UpdateVisuals();
        }
    }

    private void Determine_Quantity(Item_Small S_ItemRef)
    {
        // Stock is matched on exact item names. "Moms Soup" gets 3 and the other listed names get
        // 1. A name not listed here keeps the slot's previous Amount_on_Sale.
        if(S_ItemRef.Displayed_Item.Name == "Berserker Potion")
        {
            S_ItemRef.Amount_on_Sale = 1;
        }
        else if(S_ItemRef.Displayed_Item.Name == "Bomb")
        {
            S_ItemRef.Amount_on_Sale = 1;
        }
        else if(S_ItemRef.Displayed_Item.Name == "Clear-Sighted potion")
        {
            S_ItemRef.Amount_on_Sale = 1;
        }
        else if(S_ItemRef.Displayed_Item.Name =="Invisiblity Potion")
        {
            S_ItemRef.Amount_on_Sale = 1;
        }
        else if(S_ItemRef.Displayed_Item.Name == "Moms Soup")
        {
            S_ItemRef.Amount_on_Sale = 3;
        }
        else if(S_ItemRef.Displayed_Item.Name == "Valentine Cake")
        {
            S_ItemRef.Amount_on_Sale = 1;
        }
    }

    public void Close_Shop()
    {
        StartCoroutine(Scale_Item(gameObject, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0.3f, 1f, true));
        StartCoroutine(WaitToHide(0.3f, gameObject));

        // In_Shop is cleared at once, but Alive is set only after the 0.3 s close in WaitToHide.
        FloorManaRef.In_Shop = false;
    }

    public IEnumerator Scale_Item(GameObject Object, Vector3 a, Vector3 b, float time, float Speed, bool Backwards)
    {
        var i = 0f;
        // rate is Speed/time: time 0.3 with Speed 1 finishes in about 0.3 s. Backwards runs from b
        // to a, and Lerp clamps the final overshoot.
        var rate = (1 / time) * Speed;

        while(i < 1)
        {
            i += Time.deltaTime * rate;

            if(Backwards)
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
    private IEnumerator WaitToHide(float Time_delay, GameObject ToBeDestroyed)
    {
        yield return new WaitForSeconds(Time_delay);
        FloorManaRef.Alive = true;
        // The window is deactivated, not destroyed, so the same object can be shown again later.
        ToBeDestroyed.SetActive(false);
    }

    public void ReloadShop_Function()
    {
        // Rerolls every slot, replacing both items and stock in place.
        Randomize_Items();
    }
}
