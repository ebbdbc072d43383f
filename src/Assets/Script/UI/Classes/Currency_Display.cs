/*
 * Fills one shop slot's UI from a Hard_Currency asset and hands a purchase to the card screen.
 * Start calls Update_Info once, so a slot whose Currency_Chosen changes later needs Update_Info
 * called again.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Currency_Display : MonoBehaviour
{
    public Hard_Currency Currency_Chosen;

    public GameObject GO_Scene_Ref;

    public TextMeshProUGUI Text_Euro;

    public TextMeshProUGUI Text_Ruby;

    public Image Display_Image;
    public Image Gold_Img;
    public Image Ruby_Img;

    private void Start()
    {
        Update_Info();
    }

    public void Update_Info()
    {
        // Soft-currency offers show both icons and a bare cost. Other offers hide the gold icon,
        // add a euro suffix to the cost and move the ruby icon to y 87 instead of -85.
        if (Currency_Chosen.Soft_Currency == true)
        {
            Gold_Img.gameObject.SetActive(true);
            Ruby_Img.gameObject.SetActive(true);
            
            Text_Euro.text = Currency_Chosen.Cost.ToString();
            Text_Ruby.text = Currency_Chosen.Quantity.ToString();
            Display_Image.sprite = Currency_Chosen.Image_Ruby;

            Text_Euro.transform.localPosition = new Vector3(-10f, -86f, 0f);
            Ruby_Img.transform.localPosition = new Vector3(86.2f, -85f, 0f);
        }
        else
        {
            Gold_Img.gameObject.SetActive(false);
            Ruby_Img.gameObject.SetActive(true);

            Text_Euro.text = Currency_Chosen.Cost.ToString() + " €";
            Text_Ruby.text = Currency_Chosen.Quantity.ToString();

            Text_Euro.transform.localPosition = new Vector3(25f, -90f, 0f);
            Ruby_Img.transform.localPosition = new Vector3(86.2f, 87f, 0f);
            Display_Image.sprite = Currency_Chosen.Image_Ruby;
        }
    }

    public void Open_Wallet()
    {
        // calls the open wallet function
        GO_Scene_Ref.GetComponent<Out_Loop_Script>().Open_Credit_Card();
        // Runs after Open_Credit_Card, so the order currency is set on the card component once
        // that call has returned.
        GO_Scene_Ref.GetComponent<Out_Loop_Script>().CreditCard_Details_Ref.GetComponent<Credit_Card_Stuff>().Order_Currency = Currency_Chosen;
    }

}
