/*
 * Buys the item shown by the sibling Items_Display with hard currency. Start resolves the
 * FloorManager through Scene_GO's Out_Loop_Script and registers this component as that display's
 * Purchase_Ref. A successful purchase dims this object's Image.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Item_Purchase : MonoBehaviour
{
    private FloorManager Level_Manager;
    private Item Buying_Item; 
    // Start is called before the first frame update
    void Start()
    {
        Level_Manager = gameObject.GetComponent<Items_Display>().Scene_GO.GetComponent<Out_Loop_Script>().LevelManager.GetComponent<FloorManager>();
        Buying_Item = gameObject.GetComponent<Items_Display>().Item;
        gameObject.GetComponent<Items_Display>().Purchase_Ref = this;
    }

    public void Purchase_Hard_Currency()
    {
        // Charges one Hard_Price whatever the quantity; below that balance, nothing changes.
        if (Level_Manager.ShareGold_or_Ruby(false) >= Buying_Item.Hard_Price)
        {
            Level_Manager.Update_Gold_or_Ruby(false, Level_Manager.ShareGold_or_Ruby(false) - Buying_Item.Hard_Price);
            No_Longer_Available();
        }
        else
        {
            print("not enough hard currency");
        }
    }

    public void No_Longer_Available()
    {
        Color C = gameObject.GetComponent<Image>().color;
        // Alpha 125/255 is about 49% opacity.
        C.a = 125f / 255f;
        gameObject.GetComponent<Image>().color = C;
    }
}
