/*
 * Builds the on-screen item slots from the floor manager's inventory list. Start registers this
 * object as the manager's Inventory_Visual and then calls Verify_ItemsLeft. Verify_ItemsLeft walks
 * the list as quantity-name pairs and calls determine_Item for each of the first four pairs.
 * determine_Item matches the name against Item_List and spawns one Small_Inven_Item under
 * Parent_Box, wired to that item, its quantity, the manager and a slot index. Clear_AllChildren
 * removes the spawned slots so the list can be rebuilt.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Player_Inventory : MonoBehaviour
{
    public GameObject[] Inventory_Slots;

    public FloorManager Floor_Manager_Ref;

    public GameObject Small_Inven_Item;

    public GameObject Parent_Box;

    /// <summary>
    /// determine_Item compares against entries 0 to 9 in turn. If a name matches none of the
    /// entries present, an array shorter than ten is indexed past its end and throws
    /// IndexOutOfRangeException.
    /// </summary>
    public Item[] Item_List;
    
    // Start is called before the first frame update
    void Start()
    {
        Floor_Manager_Ref.Inventory_Visual = gameObject;

        Verify_ItemsLeft();

    }
    /// <summary>
    /// The first entry in Item_List whose Name equals ItemName wins, so duplicate names resolve to
    /// the lower index. A name with no match creates no slot. Index is passed through unchanged as
    /// the slot position chosen by Verify_ItemsLeft.
    /// </summary>
    public void determine_Item(string ItemName, int Amount, int Index)
    {
        if (ItemName == Item_List[0].Name)
        {
            // The clone is created under this object and then moved under Parent_Box. SetParent
            // keeps world scale by default, so the local scale is set to 0.85 afterwards.
            GameObject Object_Clone = Instantiate(Small_Inven_Item, transform);
            Object_Clone.transform.SetParent(Parent_Box.transform);
            Object_Clone.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            // Every field is set right after Instantiate, so any Start on the clone, which runs
            // later, sees them filled in.
            Object_Clone.GetComponent<Small_inventory>().Item_Disp = Item_List[0];
            Object_Clone.GetComponent<Small_inventory>().Quantity = Amount;
            // A null material makes the image fall back to the default UI material.
            Object_Clone.GetComponent<Small_inventory>().Item_Img.material = null;
            Object_Clone.GetComponent<Small_inventory>().Floor_Mana_Ref = Floor_Manager_Ref;
            Object_Clone.GetComponent<Small_inventory>().Index = Index;
        }
        else if (ItemName == Item_List[1].Name)
        {
            GameObject Object_Clone = Instantiate(Small_Inven_Item, transform);
            Object_Clone.transform.SetParent(Parent_Box.transform);
            Object_Clone.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            Object_Clone.GetComponent<Small_inventory>().Item_Disp = Item_List[1];
            Object_Clone.GetComponent<Small_inventory>().Quantity = Amount;
            Object_Clone.GetComponent<Small_inventory>().Item_Img.material = null;
            Object_Clone.GetComponent<Small_inventory>().Floor_Mana_Ref = Floor_Manager_Ref;
            Object_Clone.GetComponent<Small_inventory>().Index = Index;
        }
        else if (ItemName == Item_List[2].Name)
        {
            GameObject Object_Clone = Instantiate(Small_Inven_Item, transform);
            Object_Clone.transform.SetParent(Parent_Box.transform);
            Object_Clone.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            Object_Clone.GetComponent<Small_inventory>().Item_Disp = Item_List[2];
            Object_Clone.GetComponent<Small_inventory>().Quantity = Amount;
            Object_Clone.GetComponent<Small_inventory>().Item_Img.material = null;
            Object_Clone.GetComponent<Small_inventory>().Floor_Mana_Ref = Floor_Manager_Ref;
            Object_Clone.GetComponent<Small_inventory>().Index = Index;
        }
        else if (ItemName == Item_List[3].Name)
        {
            GameObject Object_Clone = Instantiate(Small_Inven_Item, transform);
            Object_Clone.transform.SetParent(Parent_Box.transform);
            Object_Clone.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            Object_Clone.GetComponent<Small_inventory>().Item_Disp = Item_List[3];
            Object_Clone.GetComponent<Small_inventory>().Quantity = Amount;
            Object_Clone.GetComponent<Small_inventory>().Item_Img.material = null;
            Object_Clone.GetComponent<Small_inventory>().Floor_Mana_Ref = Floor_Manager_Ref;
            Object_Clone.GetComponent<Small_inventory>().Index = Index;
        }
        else if (ItemName == Item_List[4].Name)
        {
            GameObject Object_Clone = Instantiate(Small_Inven_Item, transform);
            Object_Clone.transform.SetParent(Parent_Box.transform);
            Object_Clone.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            Object_Clone.GetComponent<Small_inventory>().Item_Disp = Item_List[4];
            Object_Clone.GetComponent<Small_inventory>().Quantity = Amount;
            Object_Clone.GetComponent<Small_inventory>().Item_Img.material = null;
            Object_Clone.GetComponent<Small_inventory>().Floor_Mana_Ref = Floor_Manager_Ref;
            Object_Clone.GetComponent<Small_inventory>().Index = Index;
        }
        else if (ItemName == Item_List[5].Name)
        {
            GameObject Object_Clone = Instantiate(Small_Inven_Item, transform);
            Object_Clone.transform.SetParent(Parent_Box.transform);
            Object_Clone.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            Object_Clone.GetComponent<Small_inventory>().Item_Disp = Item_List[5];
            Object_Clone.GetComponent<Small_inventory>().Quantity = Amount;
            Object_Clone.GetComponent<Small_inventory>().Item_Img.material = null;
            Object_Clone.GetComponent<Small_inventory>().Floor_Mana_Ref = Floor_Manager_Ref;
            Object_Clone.GetComponent<Small_inventory>().Index = Index;
        }
        else if (ItemName == Item_List[6].Name)
        {
            GameObject Object_Clone = Instantiate(Small_Inven_Item, transform);
            Object_Clone.transform.SetParent(Parent_Box.transform);
            Object_Clone.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            Object_Clone.GetComponent<Small_inventory>().Item_Disp = Item_List[6];
            Object_Clone.GetComponent<Small_inventory>().Quantity = Amount;
            Object_Clone.GetComponent<Small_inventory>().Floor_Mana_Ref = Floor_Manager_Ref;
            Object_Clone.GetComponent<Small_inventory>().Index = Index;
        }
        else if (ItemName == Item_List[7].Name)
        {
            GameObject Object_Clone = Instantiate(Small_Inven_Item, transform);
            Object_Clone.transform.SetParent(Parent_Box.transform);
            Object_Clone.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            Object_Clone.GetComponent<Small_inventory>().Item_Disp = Item_List[7];
            Object_Clone.GetComponent<Small_inventory>().Quantity = Amount;
            Object_Clone.GetComponent<Small_inventory>().Item_Img.material = null;
            Object_Clone.GetComponent<Small_inventory>().Floor_Mana_Ref = Floor_Manager_Ref;
            Object_Clone.GetComponent<Small_inventory>().Index = Index;
        }
        else if (ItemName == Item_List[8].Name)
        {
            GameObject Object_Clone = Instantiate(Small_Inven_Item, transform);
            Object_Clone.transform.SetParent(Parent_Box.transform);
            Object_Clone.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            Object_Clone.GetComponent<Small_inventory>().Item_Disp = Item_List[8];
            Object_Clone.GetComponent<Small_inventory>().Quantity = Amount;
            Object_Clone.GetComponent<Small_inventory>().Item_Img.material = null;
            Object_Clone.GetComponent<Small_inventory>().Floor_Mana_Ref = Floor_Manager_Ref;
            Object_Clone.GetComponent<Small_inventory>().Index = Index;
        }
        else if (ItemName == Item_List[9].Name)
        {
            GameObject Object_Clone = Instantiate(Small_Inven_Item, transform);
            Object_Clone.transform.SetParent(Parent_Box.transform);
            Object_Clone.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            Object_Clone.GetComponent<Small_inventory>().Item_Disp = Item_List[9];
            Object_Clone.GetComponent<Small_inventory>().Quantity = Amount;
            Object_Clone.GetComponent<Small_inventory>().Item_Img.material = null;
            Object_Clone.GetComponent<Small_inventory>().Floor_Mana_Ref = Floor_Manager_Ref;
            Object_Clone.GetComponent<Small_inventory>().Index = Index;
        }
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame. Removing children while enumerating the
    /// transform therefore does not disturb the loop, but the children still exist until then.
    /// </summary>
    public void Clear_AllChildren()
    {
        foreach (Transform child in Parent_Box.transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void Verify_ItemsLeft()
    {
        if (Floor_Manager_Ref.Share_Inventory().Count < 0)
        {
            print("empty inventory");
            return;
        }
        else
        {
            
            // The shared list is read as pairs of quantity then name, so the counter starts at the
            // first name and steps by two. For example, with entries 3, A, 1, B the first pass
            // sends A with quantity 3 to slot 1, and the second sends B with quantity 1 to slot 2.
            for (int Counter = 1; Counter < Floor_Manager_Ref.Share_Inventory().Count; Counter++, Counter++)
            {
                // Only names at indexes 1, 3, 5 and 7 get a slot, numbered 1 to 4. Later pairs are
                // stepped over, but nothing is built for them.
                if (Counter == 1)
                {
                    // int.Parse throws FormatException if the entry before a name is not a whole
                    // number.
                    determine_Item(Floor_Manager_Ref.Share_Inventory()[Counter], int.Parse(Floor_Manager_Ref.Share_Inventory()[Counter - 1]), 1);
                }
                else if (Counter == 3)
                {
                    determine_Item(Floor_Manager_Ref.Share_Inventory()[Counter], int.Parse(Floor_Manager_Ref.Share_Inventory()[Counter - 1]), 2);
                }
                else if (Counter == 5)
                {
                    determine_Item(Floor_Manager_Ref.Share_Inventory()[Counter], int.Parse(Floor_Manager_Ref.Share_Inventory()[Counter - 1]), 3);
                }
                else if (Counter == 7)
                {
                    determine_Item(Floor_Manager_Ref.Share_Inventory()[Counter], int.Parse(Floor_Manager_Ref.Share_Inventory()[Counter - 1]), 4);
                }
            }
            
        }
    }
}
