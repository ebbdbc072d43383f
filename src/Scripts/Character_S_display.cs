/*
 * A shop card for one character. Start either shows both prices or, when Hiring is set, hides the
 * price elements and turns the Sold_Out overlay into a Hiring label. Update then polls the
 * FloorManager's unlock flags every frame and shows Sold_Out once this card's character is
 * unlocked. OpenDetails spawns a Character_Buy_Details panel under the canvas, gives it this
 * card's data and scales it in. The money formatting and scaling helpers repeat the ones in that
 * panel.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Character_S_display : MonoBehaviour
{
    /// <summary>
    /// Parent for the detail panel that OpenDetails creates.
    /// </summary>
    public GameObject Canvas_Ref;
    // Character Details


    [Space(3)]
    public Character Chosen_Chara;
    public GameObject Level_Manager;
    /// <summary>
    /// Prefab for the detail panel; it needs a Character_Buy_Details component, which OpenDetails
    /// fills before that component's Start runs.
    /// </summary>
    [HideInInspector]
    public GameObject Description_Stuff;
    [HideInInspector]
    public TextMeshProUGUI Text_Gold;
    [HideInInspector]
    public TextMeshProUGUI Text_Ruby;
    [HideInInspector]
    public Image Display_Image;
    public GameObject Sold_Out;
    /// <summary>
    /// Read once by Start to pick the layout and checked every frame by Update; changing it later
    /// switches the Update checks but does not redo the Start layout.
    /// </summary>
    public bool Hiring;

    private void Start()
    {
        // Removing pricing if you are hiring
        if (Hiring == true)
        {
            Sold_Out.SetActive(true);
            // Children at indices 2 and 5 are hidden by position, so reordering the card's
            // children changes what disappears.
            transform.GetChild(2).gameObject.SetActive(false);
            transform.GetChild(5).gameObject.SetActive(false);
            Text_Gold.gameObject.SetActive(false);
            Text_Ruby.gameObject.SetActive(false);
            Display_Image.sprite = Chosen_Chara.Close_Up_Image;
            // Uses the overlay's second child as its label, so Sold_Out needs at least two
            // children.
            Sold_Out.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "Hiring";
        } 
        else
        {
            Sold_Out.SetActive(false);
            // Cost_in_Shop[0] is shown as rubies and [1] as gold, the same order the purchase
            // panel uses.
            Text_Ruby.text = Convert_Money_Text(Chosen_Chara.Cost_in_Shop[0]);
            Text_Gold.text = Convert_Money_Text(Chosen_Chara.Cost_in_Shop[1]);
            Display_Image.sprite = Chosen_Chara.Close_Up_Image;
        }
    }

    private void Update()
    {
        // Unlocked_Character indices 1, 2 and 3 are paired by name with Gold Seeker, Queen and
        // Jester; index 0 is not checked. Sold_Out is never turned back off here, so a card stays
        // marked once unlocked.
        if (Hiring == false)
        {
            // Gold Display
            if (Level_Manager.GetComponent<FloorManager>().Unlocked_Character[1] == true && Chosen_Chara.Name == "Gold Seeker")
            {
                Sold_Out.SetActive(true);
            }

            // Queen
            if (Level_Manager.GetComponent<FloorManager>().Unlocked_Character[2] == true && Chosen_Chara.Name == "Queen")
            {
                Sold_Out.SetActive(true);
            }

            if (Level_Manager.GetComponent<FloorManager>().Unlocked_Character[3] == true && Chosen_Chara.Name == "Jester")
            {
                Sold_Out.SetActive(true);
            }
        }
    }

    // To display character details
    public void OpenDetails()
    {
        // Instantiate the character details
        GameObject Character_Desc = Instantiate(Description_Stuff, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));

        // Setting Parent
        Character_Desc.transform.SetParent(Canvas_Ref.transform);
        // Reset to the canvas centre after reparenting, since Instantiate placed the panel at the
        // world origin.
        Character_Desc.transform.localPosition = new Vector3(0, 0, 0);

        // Function to copy the same details into the description display
        Character_Desc.GetComponent<Character_Buy_Details>().Level_Manager = Level_Manager;
        // Assigned in the same frame as Instantiate, before the panel's Start reads Buying_Chara.
        Character_Desc.GetComponent<Character_Buy_Details>().Buying_Chara = Chosen_Chara;
        Character_Desc.GetComponent<Character_Buy_Details>().Small_Ref = this;

        // Scaling from point  zeroth to first
        StartCoroutine(Scale_Item(Character_Desc, new Vector3(0, 0, 0), new Vector3(1, 1, 1), .3f, 1, false));
    }

    // Convert thousands to K
    public string Convert_Money_Text(float Amount)
    {
        // Formats exactly like Character_Buy_Details.Convert_Money_Text: 1500 shows as 1.50K,
        // 25300 as 25.3K, and values above 10^18 give an empty string.
        string Ruby_Gold_Text = "";

        // Floats
        string Decimal_Place = "";

        // Ruby and Gold text
        if (Amount <= 999)
        {
            Ruby_Gold_Text = Amount.ToString();
        }
        // Conversion terms
        else if (Amount > 999 && Amount <= 999999)
        {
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

    // Scaling between different amounts
    public System.Collections.IEnumerator Scale_Item(GameObject Object, Vector3 a, Vector3 b, float time, float Speed, bool Backwards)
    {
        // Same timing as the panel's Scale_Item: the rate is Speed/time, so time 0.3 at Speed 1
        // completes in about 0.3 seconds, and Lerp clamps the final overshoot to the target.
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


    // Unlocking
    public void Character_Unlocked()
    {
        // Letting floor manager know you've unlocked a character
        Level_Manager.GetComponent<FloorManager>().Unlock_Character(Chosen_Chara.Name);
    }
}
