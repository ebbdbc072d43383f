/*
 * Drives one inventory slot that shows an item's image and stack count, while FloorManager holds
 * the actual item list. During Boss_Battle, clicking uses the item and removes one from the stack.
 * In other scenes it opens an Item_Details popup set up as not for sale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;


public class Small_inventory : MonoBehaviour
{

    [HideInInspector] public Item Item_Disp;
    [HideInInspector] public int Quantity;
    [HideInInspector] public TextMeshProUGUI Amount;
    [HideInInspector] public Image Item_Img;
    [HideInInspector] public FloorManager Floor_Mana_Ref;
    [HideInInspector] public int Index; //Only taken as a reference, doesnt hold current index value always
    public GameObject Description_Item;

    void Start()
    {
        Item_Img.sprite = Item_Disp.Image;
        Update_Quantity();
    }

    void Update()
    {
        Update_Quantity();
    }

    /// <summary>
    /// Runs every frame so changes to Quantity show at once. A single item hides the counter, and a
    /// quantity of 3 shows as "x3".
    /// </summary>
    void Update_Quantity()
    {
        if (Quantity == 1)
        {
            Amount.enabled = false;
        }
        else
        {
            Amount.enabled = true;
            Amount.text = "x" + Quantity.ToString();
        }
    }

    public void Click_Item()
    {
        if (SceneManager.GetActiveScene().name == "Boss_Battle")
        {
            Floor_Mana_Ref.Activate_Item(Item_Disp);
            Remove_Item();
        }
        else
        {
            Get_Details();
        }
        
    }

    /// <summary>
    /// The popup is reparented to FloorManager's canvas, centred, given a reference to this slot
    /// through SmallRef, and scaled in over about 0.3 seconds.
    /// </summary>
    public void Get_Details()
    {
        GameObject Instance = Instantiate(Description_Item, transform);
        Instance.transform.SetParent(Floor_Mana_Ref.Canvas_Ref.transform);
        Instance.transform.localPosition = new Vector3(0f, 0f, 0f);
        Instance.GetComponent<Item_Details>().Displayed_Item = Item_Disp;
        Instance.GetComponent<Item_Details>().For_Sale = false;
        Instance.GetComponent<Item_Details>().Amount_on_Sale = 1;
        Instance.GetComponent<Item_Details>().SoldOut = null;
        Instance.GetComponent<Item_Details>().Floor_Script_Ref = Floor_Mana_Ref;
        Instance.GetComponent<Item_Details>().SmallRef = this;
        StartCoroutine(Scale_Item(Instance, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0.3f, 1f, false));
    }

    /// <summary>
    /// Removes one entry from FloorManager's list at Index on every call. When the last one goes,
    /// the slot is destroyed and FloorManager shifts the stored indexes after it. Destroy takes
    /// effect at the end of the frame, so the decrement below still runs.
    /// </summary>
    public void Remove_Item()
    {
        Floor_Mana_Ref.Remove_Item_From_List(Index);

        if (Quantity - 1 == 0)
        {
            Destroy(gameObject);
            Floor_Mana_Ref.Modify_IndexesAfterRemoval(Index);
        }
        Quantity = Quantity - 1;
    }

    public IEnumerator Scale_Item(GameObject Object, Vector3 a, Vector3 b, float time, float Speed, bool Backwards)
    {
        float i = 0f;
        float rate = (1f / time) * Speed;

        while (i < 1)
        {
            i += Time.deltaTime * rate;
            if (Backwards == false)
            {
                Object.transform.localScale = Vector3.Lerp(a, b, i);
            }
            else
            {
                Object.transform.localScale = Vector3.Lerp(b, a, i);
            }
            yield return null;

        }
    }



}
