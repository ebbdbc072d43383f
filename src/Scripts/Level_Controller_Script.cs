/*
 * Keeps player stats and inventory lists in static fields shared by every instance, and shows two
 * currency amounts on the HUD. Start seeds Gold and Ruby. Update then rewrites two HUD text
 * children every frame through Convert_Money_Text, which shortens large amounts with a letter
 * suffix.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class Level_Controller_Script : MonoBehaviour
{
    //General Player Stats
    static int Health;
    static int Max_Health;
    static int Damage;
    static int Level;
    static int Floor;
    static int XP;
    static string Dungeon_Name;

    //PLayer Inventory
    static List<Artifact> Player_Artifacts = new List<Artifact>();
    static List<Item> Player_Items = new List<Item>();

    //Currently Testable
    float Gold;
    float Ruby;
    
    //Managing UI
    public GameObject Player_HUD;
    public GameObject Inventory_Slots;

    //Start is called before the first frame update
     void Start()
    {
        Gold = 15380000000000000.0f;
        Ruby = 100.0f;
    }

    // Update is called once per frame
    void  Update()
    { 
        // Child indexes 2 and 6 of Player_HUD must each hold a TextMeshProUGUI, so reordering the
        // HUD children breaks both lines.
        Player_HUD.transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().text = Convert_Money_Text(Gold);
        Player_HUD.transform.GetChild(6).gameObject.GetComponent<TextMeshProUGUI>().text = Convert_Money_Text(Ruby);
    
    }

    /// <summary>
    /// Divides by the power of a thousand for the matching range and rounds with Mathf.Round. For
    /// example, 45600 becomes 45.6, rounds to 46 and gives "46K", and the Gold seeded in Start
    /// gives 15.38, so "15Q". Amounts up to 999, negatives included, are printed unchanged. Amounts
    /// above the last bound match no branch and return an empty string.
    /// </summary>
    public string Convert_Money_Text(float Amount)
    {
        string Final_Text = "";
        if (Amount <= 999.0f)
        {
            Final_Text = Amount.ToString();
        }
        else if (Amount > 999.0f && Amount <= 999999.0f)
        {
            Amount = Mathf.Round(Amount / 1000.0f);
            Final_Text = Amount.ToString() + "K";
        }
        else if (Amount > 999999.0f && Amount <= 1000000000.0f)
        {

            Amount = Mathf.Round(Amount / 1000000.0f);
            Final_Text = Amount.ToString() + "M";
        }
        else if (Amount > 1000000000.0f && Amount <= 1000000000000.0f)
        {

            Amount = Mathf.Round(Amount / 1000000000.0f);
            Final_Text = Amount.ToString() + "B";
        }
        else if (Amount > 1000000000000.0f && Amount <= 1000000000000000.0f)
        {
            Amount = Mathf.Round(Amount / 1000000000000.0f);
            Final_Text = Amount.ToString() + "T";
        }
        else if (Amount > 1000000000000000.0f && Amount <= 1000000000000000000.0f)
        {
            Amount = Mathf.Round(Amount / 1000000000000000.0f);
            Final_Text = Amount.ToString() + "Q";
        }

        return Final_Text;
    }

    
    
}
