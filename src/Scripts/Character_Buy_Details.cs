/*
 * Drives the purchase panel for one shop character. The creator assigns Level_Manager,
 * Buying_Chara and Small_Ref before the first frame. Start then writes the stats, both prices and
 * the XP cap into Textboxes, builds one artifact row per entry of the character's list, and sets
 * the XP slider. Each purchase button checks the matching balance on the FloorManager found on
 * Level_Manager, then either deducts the price, unlocks, closes and saves, or opens an
 * insufficient-funds popup that keeps a reference back to this panel.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class Character_Buy_Details : MonoBehaviour
{
    // Character Descriptions
    public List<Artifact> Queen_Artifacts = new List<Artifact>();
    public List<Artifact> Gold_Artifacts = new List<Artifact>();
    public List<Artifact> Jester_Artifacts = new List<Artifact>();
    /// <summary>
    /// After Add_Stuff_List runs this refers to the chosen inspector list itself, not a copy of it.
    /// </summary>
    List<Artifact> Objects_Artifacts = new List<Artifact>();

    /// <summary>
    /// Expected to carry a FloorManager component; every balance check, deduction, unlock and popup
    /// lookup goes through it.
    /// </summary>
    [HideInInspector]
    public GameObject Level_Manager;

    [HideInInspector]
    public Character Buying_Chara;

    // Background image to make the background semi transparent
    [HideInInspector]
    public GameObject Background_Img;

    // Character Details
    [HideInInspector]
    public int Cost;
    public Character_S_display Small_Ref;

    // Images of currency
    public Image Img;

    // Images of sprites
    public TextMeshProUGUI[] Textboxes;
    public Image Character_Image;
    public Slider XP_Slider;

    // gameobject in which the prefab is harvested
    [Space(3)]
    [Header("Artifact Stuff")]
    public GameObject Artifact_Parents;
    /// <summary>
    /// Row prefab cloned once per artifact; it needs an Artif_Chara_Description component, whose
    /// Start reads the artifact assigned in the loop.
    /// </summary>
    public GameObject Artifact_Individuals;


    private void Start()
    {
        // Textboxes needs at least ten entries in this fixed order: health, attack, attack-level
        // value, armor, armor-level value, level, XP, name, hard-currency price and soft-currency
        // price.
        Textboxes[0].text = Buying_Chara.Health.ToString();
        Textboxes[1].text = Buying_Chara.Attack.ToString();
        // AttackLvl 2 gives 2*4+10 = 18; the armor line uses 3 per level, so ArmorLvl 2 gives 16.
        Textboxes[2].text = (((Buying_Chara.AttackLvl * 4) + 10)).ToString();
        Textboxes[3].text = Buying_Chara.Armor.ToString();
        Textboxes[4].text = (((Buying_Chara.ArmorLvl * 3) + 10)).ToString();
        Textboxes[5].text = "Lvl " + Buying_Chara.Level.ToString();
        // The XP cap uses the same Level*15+115 formula as Update_Slider, so Level 3 shows XP /
        // 160.
        Textboxes[6].text = Buying_Chara.XP.ToString() + " / " + ((Buying_Chara.Level * 15) + 115).ToString();
        Textboxes[7].text = Buying_Chara.Name.ToString();

        // Cost_in_Shop[0] is the price Purchase_Hard_Currency checks against rubies and [1] the
        // one Purchase_Soft_Currency checks against gold, so the array needs both entries.
        Textboxes[8].text = Convert_Money_Text(Buying_Chara.Cost_in_Shop[0]);
        Textboxes[9].text = Convert_Money_Text(Buying_Chara.Cost_in_Shop[1]);

        Character_Image.sprite = Buying_Chara.Image;

        // Artifacts
        Add_Stuff_List();

        // Update Slider
        Update_Slider();
    }

    /// <summary>
    /// Picks the list by exact character name; any other name leaves the just-cleared list, so no
    /// rows are made. The container height is then set to 145 per row minus 10, so three artifacts
    /// give 425.
    /// </summary>
    public void Add_Stuff_List()
    {
        Objects_Artifacts.Clear();

        // Queen Artifacts
        if (Buying_Chara.Name == "Queen")
        {
            Objects_Artifacts = Queen_Artifacts;
        }
        // Gold Artifacts
        else if (Buying_Chara.Name == "Gold Seeker")
        {
            Objects_Artifacts = Gold_Artifacts;
        }
        // Jester Artifacts
        else if (Buying_Chara.Name == "Jester")
        {
            Objects_Artifacts = Jester_Artifacts;
        }

        // Scaling Backwards of the parent of the harvest artifacts
        Artifact_Parents.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (145) * Objects_Artifacts.Count - 10);

        foreach (Artifact Artif in Objects_Artifacts)
        {
            // SetParent keeps world scale by default, which is why the local scale is reset to 1
            // afterwards so the row matches its container. Displayed_Artifact is assigned in this
            // same frame, before the row's Start reads it. Quantity is left unset, so each row
            // shows only the name.
            GameObject Intantiated_Artifact = Instantiate(Artifact_Individuals, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));

            // setting parent
            Intantiated_Artifact.transform.SetParent(Artifact_Parents.transform);

            // Solving scaling issue
            Intantiated_Artifact.transform.localScale = new Vector3(1, 1, 1);

            // Adding artifacts
            Intantiated_Artifact.GetComponent<Artif_Chara_Description>().Displayed_Artifact = Artif;
        }
    }


    // Closing the character Display
    public void CloseBuy_Character()
    {
        // The dim background disappears at once while the panel shrinks, because Backwards is true
        // and the scale runs from (1,1,1) down to zero.
        Background_Img.SetActive(false);
        StartCoroutine(Scale_Item(gameObject, new Vector3(0, 0, 0), new Vector3(1, 1, 1), .3f, 1, true));
        // The 0.3-second delay equals the shrink duration, so the object is destroyed just as the
        // animation ends.
        StartCoroutine(WaitToDestroy(0.3f, gameObject));
    }

    /// <summary>
    /// Each frame i grows by deltaTime*Speed/time until it reaches 1. With time 0.3 and Speed 1 the
    /// rate is about 3.33, so at 60 frames per second the scale finishes in about 18 frames.
    /// Vector3.Lerp clamps i to 1, so any overshoot on the last frame lands exactly on the target.
    /// </summary>
    public System.Collections.IEnumerator Scale_Item(GameObject Object, Vector3 a, Vector3 b, float time, float Speed, bool Backwards)
    {

        float i = 0.0f;
        float rate = (1.0f / time) * Speed;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;

            // Backwards case
            if (Backwards == true)
            {
                Object.transform.localScale = Vector3.Lerp(b, a, i);
            }
            //  else normal
            else
            {
                Object.transform.localScale = Vector3.Lerp(a, b, i);
            }

            yield return null;
        }
    }

    private System.Collections.IEnumerator WaitToDestroy(float Time_delay, GameObject ToBeDestroyed)
    {
        yield return new WaitForSeconds(Time_delay);
        Destroy(ToBeDestroyed);
    }

    // Convert thousands to K
    public string Convert_Money_Text(float Amount)
    {
        // Values above 10^18 match no branch and return this empty string.
        string Ruby_Gold_Text = "";

        // Floats
        string Decimal_Place = "";

        // Ruby and Gold text
        if (Amount <= 999)
        {
            // Up to 999 the value is shown as is, so 250 stays 250; negative values land here too.
            Ruby_Gold_Text = Amount.ToString();
        }
        // Conversion terms
        else if (Amount > 999 && Amount <= 999999)
        {
            // Each larger tier divides by its unit and picks decimals by size: under 10 gets two
            // places, under 100 gets one, otherwise none. So 1500 becomes 1.50K and 25300 becomes
            // 25.3K.
            Amount = Amount / 1000;

            if (Amount < 10)
            {
                Decimal_Place = Amount.ToString("F2");
            }
            else if (Amount >= 10 && Amount < 100)
            {
                Decimal_Place = Amount.ToString("F1");
            }
            else
            {
                Decimal_Place = Amount.ToString("F0");
            }
            Ruby_Gold_Text = Decimal_Place + "K";
        }
        else if (Amount > 999999 && Amount <= 1000000000)
        {
            Amount = Amount / 1000000;

            if (Amount < 10)
            {
                Decimal_Place = Amount.ToString("F2");
            }
            else if (Amount >= 10 && Amount < 100)
            {
                Decimal_Place = Amount.ToString("F1");
            }
            else
            {
                Decimal_Place = Amount.ToString("F0");
            }
            Ruby_Gold_Text = Decimal_Place + "M";
        }
        else if (Amount > 1000000000 && Amount <= 1000000000000)
        {
            Amount = Amount / 1000000000;

            if (Amount < 10)
            {
                Decimal_Place = Amount.ToString("F2");
            }
            else if (Amount >= 10 && Amount < 100)
            {
                Decimal_Place = Amount.ToString("F1");
            }
            else
            {
                Decimal_Place = Amount.ToString("F0");
            }
            Ruby_Gold_Text = Decimal_Place + "B";
        }
        else if (Amount > 1000000000000 && Amount <= 1000000000000000)
        {
            Amount = Amount / 1000000000000;

            if (Amount < 10)
            {
                Decimal_Place = Amount.ToString("F2");
            }
            else if (Amount >= 10 && Amount < 100)
            {
                Decimal_Place = Amount.ToString("F1");
            }
            else
            {
                Decimal_Place = Amount.ToString("F0");
            }
            Ruby_Gold_Text = Decimal_Place + "T";
        }
        else if (Amount > 1000000000000000 && Amount <= 1000000000000000000)
        {
            Amount = Amount / 1000000000000000;

            if (Amount < 10)
            {
                Decimal_Place = Amount.ToString("F2");
            }
            else if (Amount >= 10 && Amount < 100)
            {
                Decimal_Place = Amount.ToString("F1");
            }
            else
            {
                Decimal_Place = Amount.ToString("F0");
            }
            Ruby_Gold_Text = Decimal_Place + "Q";
        }

        // Return conversion
        return Ruby_Gold_Text;
    }

    // Purchase button
    public void Purchase_Hard_Currency()
    {
        // Checking if enough currency to purchase
        if (Level_Manager.GetComponent<FloorManager>().ShareGold_or_Ruby(false) >= Buying_Chara.Cost_in_Shop[0])
        {
            // If enough currency, Unlock
            Level_Manager.GetComponent<FloorManager>().Update_Gold_or_Ruby(false, Level_Manager.GetComponent<FloorManager>().ShareGold_or_Ruby(false) - Buying_Chara.Cost_in_Shop[0]);

            // Unlock Characters
            Level_Manager.GetComponent<FloorManager>().Unlock_Character(Buying_Chara.Name);

            //Close Buy Character
            CloseBuy_Character();


            // Saving Manager
            // Player
            SaveManager.Instance.Ruby = FloorManager.instance.Share_Ruby();
            // Only the ruby total is copied into SaveManager before saving, and it is read through
            // FloorManager.instance rather than the component on Level_Manager.
            SaveManager.Instance.SaveData();
        }
        // Else generate popup window to notify that you don't have enough
        else
        {
            // The popup is created as a child of this panel, then moved under the canvas so that
            // destroying this panel later does not destroy the popup too.
            GameObject Not_Enough_Funds_Message = Instantiate(Level_Manager.GetComponent<FloorManager>().Insufficient_Funds_Prefab, transform);
            Not_Enough_Funds_Message.transform.SetParent(Level_Manager.GetComponent<FloorManager>().Canvas_Ref.transform);
            Not_Enough_Funds_Message.transform.localPosition = new Vector3(0, 0, 0);

            // Send Hard Currency Information as well as Characters
            Not_Enough_Funds_Message.GetComponent<NotEnoughMoney>().HardCurrencyPurchase = true;
            Not_Enough_Funds_Message.GetComponent<NotEnoughMoney>().Previous_Chara_Item = this;
            Not_Enough_Funds_Message.GetComponent<NotEnoughMoney>().FloorRef = Level_Manager.GetComponent<FloorManager>();


            // Scaling from point  zeroth to first
            StartCoroutine(Level_Manager.GetComponent<FloorManager>().Scale_Item(Not_Enough_Funds_Message, new Vector3(0, 0, 0), new Vector3(1, 1, 0), .3f, 1, false));
        }
    }

    // Purchase button
    public void Purchase_Soft_Currency()
    {
        // Checking if enough currency to purchase
        if (Level_Manager.GetComponent<FloorManager>().ShareGold_or_Ruby(true) >= Buying_Chara.Cost_in_Shop[1])
        {
            // If enough gold, Unlock
            Level_Manager.GetComponent<FloorManager>().Update_Gold_or_Ruby(true, Level_Manager.GetComponent<FloorManager>().ShareGold_or_Ruby(true) - Buying_Chara.Cost_in_Shop[1]);

            // Unlock Characters
            Level_Manager.GetComponent<FloorManager>().Unlock_Character(Buying_Chara.Name);

            //Close Buy Character
            CloseBuy_Character();


            // Saving Manager
            // Player
            SaveManager.Instance.GoldOutRun = FloorManager.instance.Share_OutLoop_Gold();
            // Mirrors the ruby path using index 1 and gold; only GoldOutRun, taken from
            // Share_OutLoop_Gold, is written before saving.
            SaveManager.Instance.SaveData();
        }
        // Else generate popup window to notify that you don't have enough
        else
        {
            GameObject Not_Enough_Funds_Message = Instantiate(Level_Manager.GetComponent<FloorManager>().Insufficient_Funds_Prefab, transform);
            Not_Enough_Funds_Message.transform.SetParent(Level_Manager.GetComponent<FloorManager>().Canvas_Ref.transform);
            Not_Enough_Funds_Message.transform.localPosition = new Vector3(0, 0, 0);

            // Send Soft Currency Information as well as Characters
            Not_Enough_Funds_Message.GetComponent<NotEnoughMoney>().HardCurrencyPurchase = false;
            Not_Enough_Funds_Message.GetComponent<NotEnoughMoney>().Previous_Chara_Item = this;
            Not_Enough_Funds_Message.GetComponent<NotEnoughMoney>().FloorRef = Level_Manager.GetComponent<FloorManager>();


            // Scaling from point  zeroth to first
            StartCoroutine(Level_Manager.GetComponent<FloorManager>().Scale_Item(Not_Enough_Funds_Message, new Vector3(0, 0, 0), new Vector3(1, 1, 0), .3f, 1, false));
        }
    }


    // Update Slider
    void Update_Slider()
    {
        // Same cap as the XP text in Start, so the bar fills exactly when XP reaches Level*15+115;
        // Level 0 gives 115.
        XP_Slider.maxValue = (Buying_Chara.Level * 15) + 115;
        XP_Slider.minValue = 0;
        XP_Slider.value = Buying_Chara.XP;
    }
}
