/*
 * Shows an item either as a small shop tile or as a full detail card, chosen by SmallOrNot, and
 * sizes, labels and places its price groups from the assigned Item. OpenItem clones Bigger_Item
 * under Parent when Openable, passing the item, quantity and scene reference plus links back to
 * the tile (OldItem) and to the clone itself (New_Item_Menu); otherwise it calls Activate_Item. A
 * card closes through Close_Item, which shrinks and destroys whatever New_Item_Menu points at.
 * Purchase_Hard_Currency reaches FloorManager through Scene_GO's Out_Loop_Script.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class Items_Display : MonoBehaviour
{
    [Header("Shop Details")]
    [Space(3)]
    public int Sale_Amount;
    /// <summary>
    /// Parent receives opened cards. Openable decides whether OpenItem opens a card or activates
    /// the item.
    /// </summary>
    public GameObject Parent;
    [HideInInspector] public GameObject Bigger_Item;
    public bool Openable;

    [Header("Scene Script Reference")]
    public GameObject Scene_GO;

    [Space(3)]
    [Header("Place Item here")]
    public Item Item;
    /// <summary>
    /// Picks the tile layout over the full card layout in Start.
    /// </summary>
    [HideInInspector] public bool SmallOrNot;

    [Space(3)]
    [Header("All Prefab references")]
    [HideInInspector] public TextMeshProUGUI Vis_Name;
    [HideInInspector] public TextMeshProUGUI Vis_Description;
    [HideInInspector] public TextMeshProUGUI Vis_Power;
    [HideInInspector] public Image Vis_Image;
    [HideInInspector] public TextMeshProUGUI Vis_Price;
    /// <summary>
    /// Formatted prices from Modify_Price, cached by the setup methods for the Show_ methods to
    /// read.
    /// </summary>
    string Price_string;
    [HideInInspector] public TextMeshProUGUI Vis_Price2;
    string Price2_string;

    [Header("Extras for Code")]
    [Space(3)]
    [HideInInspector] public Button Ruby_Button;
    [HideInInspector] public Button Gold_Button;

    [Space(2)]
    [HideInInspector] public GameObject All_Ruby_Stuff;
    [HideInInspector] public GameObject All_Gold_Stuff;
    [HideInInspector] public TextMeshProUGUI Sale_Quantity;
    [HideInInspector] public Item_Purchase Purchase_Ref;

    /// <summary>
    /// The tile that opened this card. Only OpenItem sets it, and No_Longer_Available reads it.
    /// </summary>
    GameObject OldItem;

    void Start()
    {
        if (SmallOrNot)
        {
            // The image is sized from the sprite's texture: a 300x150 texture gives 100x50 on a
            // tile and 200x100 on a card. On tiles, integer division drops any remainder.
            Vis_Image.rectTransform.sizeDelta = new Vector2(Item.Image.texture.width / 3, Item.Image.texture.height / 3);
            Small_Setup();
        }
        else
        {
            Vis_Image.rectTransform.sizeDelta = new Vector2(Item.Image.texture.width / 1.5f, Item.Image.texture.height / 1.5f);
            Complete_Setup();
        }
    }

    void Complete_Setup()
    {
        All_Ruby_Stuff.SetActive(true);
        All_Gold_Stuff.SetActive(true);
        Price_string = Modify_Price(Item.Soft_Price);
        Price2_string = Modify_Price(Item.Hard_Price);
        Vis_Name.text = Item.Name;
        Vis_Description.text = Item.Description;
        Vis_Power.text = Item.Power;
        Vis_Image.sprite = Item.Image;
        // A soft price of 0 shows only the hard group, and otherwise a hard price of 0 shows only
        // the soft group. If both are 0, the first test wins and only the hard group appears.
        if (Item.Soft_Price == 0)
        {
            Show_Hard_Only();
        }
        else if (Item.Hard_Price == 0)
        {
            Show_Soft_Only();
        }
        else
        {
            Show_Both_Prices();
        }
        Sale_Quantity.text = "x" + Sale_Amount;
        if (Item.Code != "009")
        {
            Vis_Image.material = null;
        }
    }

    /// <summary>
    /// Local position where a lone price group is centred on the full card.
    /// </summary>
    Vector3 Center_Position = new Vector3(0f, -380f, 0f);
    void Small_Setup()
    {
        Price_string = Modify_Price(Item.Soft_Price);
        Price2_string = Modify_Price(Item.Hard_Price);
        All_Ruby_Stuff.SetActive(true);
        All_Gold_Stuff.SetActive(true);
        Vis_Image.sprite = Item.Image;
        if (Item.Soft_Price == 0)
        {
            Show_Hard_OnlySmall();
        }
        else if (Item.Hard_Price == 0)
        {
            Show_Soft_OnlySmall();
        }
        else
        {
            Show_Both_PricesSmall();
        }
        Sale_Quantity.text = "x" + Sale_Amount;
    }
    //Show both prices
    public void Show_Both_Prices()
    {
        Vis_Price.text = Price_string;
        Vis_Price2.text = Price2_string;

        // The offsets are added to the prefab's current positions, so each call moves the groups a
        // further 70 units apart.
        All_Ruby_Stuff.transform.localPosition -= new Vector3(70f, 0f, 0f);
        All_Gold_Stuff.transform.localPosition += new Vector3(70f, 0f, 0f);
    }

    //Show soft currency only
    public void Show_Soft_Only()
    {
        Vis_Price.text = Price_string;
        All_Ruby_Stuff.SetActive(false);
        All_Gold_Stuff.transform.localPosition = Center_Position;
    }

    //Show hard currency only
    public void Show_Hard_Only()
    {
        Vis_Price2.text = Price2_string;
        All_Gold_Stuff.SetActive(false);
        All_Ruby_Stuff.transform.localPosition = Center_Position;
    }

    /// <summary>
    /// Values up to 999 print unchanged. Values above 999 up to 10000 print as thousands with one
    /// decimal (1500 gives "1.5K", 10000 gives "10.0K"), and anything above 10000 prints "ERR". The
    /// decimal separator follows the current culture.
    /// </summary>
    public string Modify_Price(float Value)
    {
        string Result;
        if (Value > 999 && Value <= 10000)
        {
            Result = (Value/1000).ToString("F1") + "K";
        }
        else if (Value <= 999)
        {
            Result = Value.ToString();
        }
        else
        {
            Result = "ERR";
        }
        return Result;
    }

    //Show both prices
    public void Show_Both_PricesSmall()
    {
        // The tile variants set the same labels but leave positions to the prefab layout.
        Vis_Price.text = Price_string;
        Vis_Price2.text = Price2_string;
    }

    //Show soft currency only
    public void Show_Soft_OnlySmall()
    {
        Vis_Price.text = Price_string;
        All_Ruby_Stuff.SetActive(false);
    }

    //Show hard currency only
    public void Show_Hard_OnlySmall()
    {
        Vis_Price2.text = Price2_string;
        All_Gold_Stuff.SetActive(false);
    }

    //Open items expanded description.
    public void OpenItem()
    {
        if (Openable)
        {
            // The card is created under this object, then moved under Parent and centred.
            New_Item_Menu = Instantiate(Bigger_Item, transform);
            New_Item_Menu.transform.SetParent(Parent.transform);
            New_Item_Menu.transform.localPosition = new Vector3(0f, 0f, 0f);

            New_Item_Menu.GetComponent<Items_Display>().Item = Item;
            New_Item_Menu.GetComponent<Items_Display>().Sale_Amount = Sale_Amount;
            // The card receives a reference to itself, so its own Close_Item and WaitToDestroy act
            // on it. OldItem points back at this tile.
            New_Item_Menu.GetComponent<Items_Display>().New_Item_Menu = New_Item_Menu;
            New_Item_Menu.GetComponent<Items_Display>().OldItem = gameObject;
            New_Item_Menu.transform.localScale = new Vector3(0f, 0f, 0f);
            New_Item_Menu.GetComponent<Items_Display>().Scene_GO = Scene_GO;

            StartCoroutine(Scale_Item(New_Item_Menu, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0.3f, 1f, false));
        }
        else
        {
            Activate_Item();
        }
    }

    //Close the opened item menu
    GameObject New_Item_Menu;
    public void Close_Item()
    {
        // On a card, New_Item_Menu is the card itself, so the card shrinks and is destroyed after
        // 0.3 s.
        StartCoroutine(Scale_Item(New_Item_Menu, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0.3f, 1f, true));
        StartCoroutine(WaitToDestroy(0.3f));
    }

    //Scale up desired gameobject (Used to scale up the expanded item menu)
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

    //Coroutine used to destroy the expanded item menu object after a given time
    IEnumerator WaitToDestroy(float Time_delay)
    {
        yield return new WaitForSeconds(Time_delay);
        Destroy(New_Item_Menu);
    }

    public void BuyItem_Soft()
    {
        print("Bought with Soft Currency");
        Close_Item();
    }

    public void Activate_Item()
    {
        // Behaviour is chosen by Item.Code; any code other than "001" to "008" prints "ERROR!".
        if(Item.Code == "001")//speed pills
        {

        }
        else if(Item.Code == "002")//gold nugget bar
        {
        
        }
        else if(Item.Code == "003")//enhancement scroll
        {
        
        }
        else if(Item.Code == "004")//shrapnel pack
        {
        
        }
        else if(Item.Code == "005")//bullet barrage
        {
        
        }
        else if(Item.Code == "006")//armor plating
        {
        
        }
        else if(Item.Code == "007")//reinforcement rounds
        {
        
        }
        else if(Item.Code == "008")//firewall bullet stream
        {
        
        }
        else
        {
            print("ERROR!");
        }
    }

    //Purchase the displayed item using hard currency
    public void Purchase_Hard_Currency()
    {
        // Compares and charges a single Hard_Price, independent of Sale_Amount. Both outcomes
        // close the card, and success also sets Openable false on this card.
        if(Scene_GO.GetComponent<Out_Loop_Script>().LevelManager.GetComponent<FloorManager>().ShareGold_or_Ruby(false) >= Item.Hard_Price)
        {
            FloorManager F_S = Scene_GO.GetComponent<Out_Loop_Script>().LevelManager.GetComponent<FloorManager>();
            F_S.Update_Gold_or_Ruby(false, F_S.ShareGold_or_Ruby(false) - Item.Hard_Price);
            Openable = false;
            Close_Item();
        }
        else
        {
            print("not enough hard currency");
            Close_Item();
        }
    }

    //Change the nature of the displayed item in the store to make it seem as if it was sold out.
    public void No_Longer_Available()
    {
        // Dims OldItem, the tile that opened this card, to alpha 125/255 (about 49%). Openable is
        // cleared on this instance, not on the tile.
        Color C = OldItem.gameObject.GetComponent<Image>().color;
        C.a = 125f / 255f;
        OldItem.gameObject.GetComponent<Image>().color = C;
        Openable = false;
    }
}
