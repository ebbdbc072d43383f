/*
 * Runs the checkout panel for one shop offer held in Order_Currency, which other code sets. Each
 * frame it fills the preview prefab and the balance texts, picking the gold view for soft-currency
 * offers or the ruby view with the card form for paid ones. Purchase_Offer applies the offer: a
 * soft offer spends rubies for gold, and a paid offer adds rubies only if the card form text
 * contains a fixed code. Both paths push the new balances into FloorManager and save through
 * SaveManager. Convert_Money_Text shortens large balances with K, M, B, T and Q suffixes.
 */
using TMPro;
using UnityEngine;

public class Credit_Card_Stuff : MonoBehaviour
{
    
    /// <summary>
    /// Update reads this every frame, so it must be assigned before the panel is active.
    /// </summary>
    [HideInInspector]
    public Hard_Currency Order_Currency;

    public GameObject Prefab_Object;
    public GameObject Scene_Ref;

    public TextMeshProUGUI Current_Balance_Txt;
    public TextMeshProUGUI Price_Txt;
    public TextMeshProUGUI New_Balance_Txt;
    public TextMeshProUGUI Total_Txt;


    /// <summary>
    /// Soft offers enable indices 1, 3, 5 and 6 and paid offers enable 0, 2 and 4, so the array
    /// needs at least 7 entries.
    /// </summary>
    public GameObject[] List_Currency_Img;

    public GameObject CreditCardInfo;
    public TMPro.TMP_InputField Dev_Code; // Place for input text field


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The current balance is copied from the gold text already on screen, while the new
        // balance is worked out from Gold_Pub plus the offered Quantity.
        if (Order_Currency.Soft_Currency)
        {
            Prefab_Object.GetComponent<Currency_Display>().Currency_Chosen = Order_Currency;
            Prefab_Object.GetComponent<Currency_Display>().Update_Info();
            Current_Balance_Txt.text = Scene_Ref.GetComponent<Out_Loop_Script>().Text_Gold.text;
            Price_Txt.text = Order_Currency.Quantity.ToString();
            Total_Txt.text = Order_Currency.Cost.ToString();
            New_Balance_Txt.text = Convert_Money_Text(Order_Currency.Quantity + Scene_Ref.GetComponent<Out_Loop_Script>().Gold_Pub);
            
            // The total text sits at different x positions in the two modes. Only the paid mode
            // adds the " €" suffix.
            Total_Txt.transform.localPosition = new Vector3(276.1f, 116, 0);


            Show(true);
            CreditCardInfo.SetActive(false);
        }
        else
        {
            Prefab_Object.GetComponent<Currency_Display>().Currency_Chosen = Order_Currency;
            Prefab_Object.GetComponent<Currency_Display>().Update_Info();
            Current_Balance_Txt.text = Scene_Ref.GetComponent<Out_Loop_Script>().Text_Ruby.text;
            Price_Txt.text = Order_Currency.Quantity.ToString();
            New_Balance_Txt.text = Convert_Money_Text(Order_Currency.Quantity + Scene_Ref.GetComponent<Out_Loop_Script>().Ruby_Pub);
           
            Total_Txt.transform.localPosition = new Vector3(302, 116, 0);
            Total_Txt.text = Order_Currency.Cost.ToString() + " €";
            

            Show(false);
            CreditCardInfo.SetActive(true);
        }
    }




    /// <summary>
    /// All images are hidden first so that images left on by the other mode never stay visible.
    /// </summary>
    private void Show(bool Soft)
    {
        foreach (var Currency in List_Currency_Img)
        {
            Currency.SetActive(false);
        }

        if (Soft)
        {
            List_Currency_Img[1].SetActive(true);
            List_Currency_Img[3].SetActive(true);
            List_Currency_Img[5].SetActive(true);
            List_Currency_Img[6].SetActive(true);
        }
        else
        {
            List_Currency_Img[0].SetActive(true);
            List_Currency_Img[2].SetActive(true);
            List_Currency_Img[4].SetActive(true);
        }
    }




    /// <summary>
    /// Amounts up to 999 print as they are. Larger ones are divided by the matching power of 1000
    /// and printed with 2 decimals below 10, 1 below 100, and none otherwise. For example, 12345
    /// becomes 12.345 and prints as "12.3K", and 2500000 becomes "2.50M". With F0, 999950 rounds to
    /// "1000K". Amounts above 10^18, and NaN, return an empty string. The decimal separator follows
    /// the current culture.
    /// </summary>
    public string Convert_Money_Text(float Amount)
    {

        string Final = "";
        string TwoDigit_Or_Less = "";

        if(Amount <= 999f)
        {
            Final = Amount.ToString();
        }
        else if(Amount > 999f && Amount <= 999999f)
        {
            Amount = Amount / 1000f;

            if(Amount < 10f)
            {
                TwoDigit_Or_Less = Amount.ToString("F2");
            }
            else if(Amount >= 10f && Amount < 100f)
            {
                TwoDigit_Or_Less = Amount.ToString("F1");
            }
            else
            {
                TwoDigit_Or_Less = Amount.ToString("F0");
            }

            Final = TwoDigit_Or_Less + "K";
        }
        else if(Amount > 999999f && Amount <= 1000000000f)
        {
            Amount = Amount / 1000000f;

            if (Amount < 10f)
            {
                TwoDigit_Or_Less = Amount.ToString("F2");
            }
            else if (Amount >= 10f && Amount < 100f)
            {
                TwoDigit_Or_Less = Amount.ToString("F1");
            }
            else
            {
                TwoDigit_Or_Less = Amount.ToString("F0");
            }

            Final = TwoDigit_Or_Less.ToString() + "M";
        }
        else if (Amount > 1000000000f && Amount <= 1000000000000f)
        {
            Amount = Amount / 1000000000f;

            if (Amount < 10f)
            {
                TwoDigit_Or_Less = Amount.ToString("F2");
            }
            else if (Amount >= 10f && Amount < 100f)
            {
                TwoDigit_Or_Less = Amount.ToString("F1");
            }
            else
            {
                TwoDigit_Or_Less = Amount.ToString("F0");
            }

            Final = TwoDigit_Or_Less.ToString() + "B";
        }
        else if (Amount > 1000000000000f && Amount <= 1000000000000000f)
        {
            Amount = Amount / 1000000000000f;

            if (Amount < 10f)
            {
                TwoDigit_Or_Less = Amount.ToString("F2");
            }
            else if (Amount >= 10f && Amount < 100f)
            {
                TwoDigit_Or_Less = Amount.ToString("F1");
            }
            else
            {
                TwoDigit_Or_Less = Amount.ToString("F0");
            }

            Final = TwoDigit_Or_Less.ToString() + "T";
        }
        else if (Amount > 1000000000000000f && Amount <= 1000000000000000000f)
        {
            Amount = Amount / 1000000000000000f;

            if (Amount < 10f)
            {
                TwoDigit_Or_Less = Amount.ToString("F2");
            }
            else if (Amount >= 10f && Amount < 100f)
            {
                TwoDigit_Or_Less = Amount.ToString("F1");
            }
            else
            {
                TwoDigit_Or_Less = Amount.ToString("F0");
            }

            Final = TwoDigit_Or_Less.ToString() + "Q";
        }

        return Final;
    }



    /// <summary>
    /// If the player is short of rubies, the shop purchase screen opens and nothing changes.
    /// Otherwise Cost rubies are spent and Quantity gold is added.
    /// </summary>
    public void Purchase_Offer()
    {
        // If Offer is soft currency purchase
        if (Order_Currency.Soft_Currency)
        {
            // If offer is too expensive
            if ((Scene_Ref.GetComponent<Out_Loop_Script>().Ruby_Pub - Order_Currency.Cost) < 0)
            {
                Scene_Ref.GetComponent<Out_Loop_Script>().Open_Shop_Purchase();
                return;
            }

            // If offer is OK
           

            Scene_Ref.GetComponent<Out_Loop_Script>().Ruby_Pub -= Order_Currency.Cost;
            Scene_Ref.GetComponent<Out_Loop_Script>().Gold_Pub += Order_Currency.Quantity;
            Scene_Ref.GetComponent<Out_Loop_Script>().Open_Shop();


            // The false call sets rubies and the true call sets gold. The saved values are read
            // back through FloorManager, so these calls must come before the save.
            Scene_Ref.GetComponent<Out_Loop_Script>().LevelManager.GetComponent<FloorManager>().Update_Gold_or_Ruby(false, Scene_Ref.GetComponent<Out_Loop_Script>().Ruby_Pub);
            Scene_Ref.GetComponent<Out_Loop_Script>().LevelManager.GetComponent<FloorManager>().Update_Gold_or_Ruby(true, Scene_Ref.GetComponent<Out_Loop_Script>().Gold_Pub);

            SaveManager.Instance.GoldOutRun = FloorManager.instance.Share_OutLoop_Gold();
            SaveManager.Instance.Ruby = FloorManager.instance.Share_Ruby();
            SaveManager.Instance.SaveData();




        }
        // If Offer is Credit Card purchase
        else
        {

            // The text is found by the child index path 11/0/2 under CreditCardInfo, so reordering
            // that hierarchy breaks the lookup. Only the ruby balance changes on success. A failed
            // check opens the shop purchase screen.
            if (CreditCardInfo.transform.GetChild(11).GetChild(0).GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().text.Contains("28012021"))
            {
                Scene_Ref.GetComponent<Out_Loop_Script>().Ruby_Pub += Order_Currency.Quantity;
                Scene_Ref.GetComponent<Out_Loop_Script>().Open_Shop();

                Scene_Ref.GetComponent<Out_Loop_Script>().LevelManager.GetComponent<FloorManager>().Update_Gold_or_Ruby(false, Scene_Ref.GetComponent<Out_Loop_Script>().Ruby_Pub);
               

                SaveManager.Instance.Ruby = FloorManager.instance.Share_Ruby();
                SaveManager.Instance.SaveData();


            }
            else
            {
                Scene_Ref.GetComponent<Out_Loop_Script>().Open_Shop_Purchase();
            }

            
        }
        
    }


    /// <summary>
    /// Clears the input field, giving the player an empty code box.
    /// </summary>
    public void Erase_Code()
    {
        Dev_Code.text = "";
    }



}
