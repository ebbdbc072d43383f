/*
 * Shop tile for one item. Start hides the sold-out overlay and fills the tile's icon, price and
 * quantity. Get_Details opens an Item_Details panel on the canvas that inherits this tile's item,
 * quantity, sale flag, overlay and FloorManager. That panel later hides this tile or shows its
 * overlay through Item_SoldOut.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class Item_Small : MonoBehaviour
{
    public FloorManager Floor_Script_Ref;
    public Item Displayed_Item;
    public int Amount_on_Sale;
    public bool Openable;

    public GameObject Canvas_Ref;
    public GameObject Bigger_Item;
    [Space(3)]
    [Header("Is it for sale?")]
    public bool For_Sale;
    [HideInInspector] public TextMeshProUGUI[] Different_Textboxes;
    [HideInInspector] public GameObject[] Different_Images;
    [HideInInspector] public Image Image_Item;
    [HideInInspector] public GameObject SoldOut;
    // Start is called before the first frame update
    void Start()
    {
        SoldOut.SetActive(false);
        UpdateVisuals();
    }

    public void Get_Details()
    {
        // The fields are copied right after Instantiate, before the panel's Start runs and reads
        // them. The panel then grows from scale 0 to 1 over about 0.3 s.
        GameObject Bigger = Instantiate(Bigger_Item, transform);
        Bigger.transform.SetParent(Canvas_Ref.transform);
        Bigger.transform.localPosition = new Vector3(0f, 0f, 0f);
        Bigger.GetComponent<Item_Details>().Displayed_Item = Displayed_Item;
        Bigger.GetComponent<Item_Details>().For_Sale = For_Sale;
        Bigger.GetComponent<Item_Details>().Amount_on_Sale = Amount_on_Sale;
        Bigger.GetComponent<Item_Details>().SoldOut = SoldOut;
        Bigger.GetComponent<Item_Details>().Small_item = gameObject;
        Bigger.GetComponent<Item_Details>().Floor_Script_Ref = Floor_Script_Ref;
        StartCoroutine(Scale_Item(Bigger, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0.3f, 1f, false));
    }

    /// <summary>
    /// Same timing as Item_Details.Scale_Item: rate = Speed / time, and Lerp clamps the overshoot
    /// on the last frame.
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

    public void UpdateVisuals()
    {
        Image_Item.sprite = Displayed_Item.Image;
        // A zero soft price means a hard-only tile: the soft label and icon are hidden, and the
        // unit hard price is shown without multiplying by quantity. Otherwise the hard group is
        // hidden and the soft total is shown, for example 25 x 4 = 100, with an "x" label even for
        // quantity 0.
        if (Displayed_Item.Soft_Price == 0)
        {
            Different_Textboxes[0].gameObject.SetActive(false);
            Different_Images[0].gameObject.SetActive(false);
            Different_Textboxes[1].text = Displayed_Item.Hard_Price.ToString();
            if (Amount_on_Sale == 0)
            {
                Different_Textboxes[2].text = "";
            }
            else
            {
                Different_Textboxes[2].text = "x" + Amount_on_Sale;
            }
        }
        else
        {
            Different_Textboxes[1].gameObject.SetActive(false);
            Different_Images[1].gameObject.SetActive(false);
            Different_Textboxes[0].text = (Displayed_Item.Soft_Price * Amount_on_Sale).ToString();
            Different_Textboxes[2].text = "x" + Amount_on_Sale;
        }
    }
}
