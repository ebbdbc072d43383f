/*
 * Lays out one node of the dungeon map. Dungeon_spawned gives the node a random picture and a
 * column (1 left, 2 middle, any other value right) and registers it with FloorManager. ChangeLine
 * then reshapes the previous sibling's connecting line to reach this node and grows the parent
 * container by one row. Clicking the node saves the map scroll position and opens the dungeon
 * after a delay. CheckDungeon greys out and disables any node past the unlocked index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;
[ExecuteInEditMode]

public class Dungeon_Prefab : MonoBehaviour
{
    [Header("Link")]
    [HideInInspector]
    public FloorManager FloorManaRef;
    [HideInInspector]
    public TextMeshProUGUI DungeonName;
    [HideInInspector]
    public Image DungeonImg;
    [HideInInspector]
    public Image Skull_Img;
    [HideInInspector]
    public Image LineImg;
    [HideInInspector]
    public HorizontalLayoutGroup HorizonBox_Ref;
    public Sprite[] DifferentDungeons;
    [HideInInspector]
    public Sprite[] DifferentLines;
    [HideInInspector]
    public int PositionLine;
    [HideInInspector]
    public GameObject Parent;
    /// <summary>
    /// Because this field is static, every node shares the one index stored by the most recent
    /// OpenDungeon call.
    /// </summary>
    private static int Index_Dungeon;


    /// <summary>
    /// Position is the column and Index is the node's sibling index. The node must already sit
    /// under Parent at Index, because ChangeLine reads its neighbour from Parent's children.
    /// </summary>
    public void Dungeon_spawned(int Position,int Index)
    {
        ShowHideSkull(Index);
        // PositionLine must be set before ChangeLine runs, since ChangeLine reads it to pick the
        // shape of the line from the previous node.
        PositionLine = Position;
        ChooseDungeon_visuals();
        DeterminePositionVis(PositionLine);
        ChangeLine(Index);
        // Registration happens last, after every visual has been set.
        FloorManaRef.AllDungeons.Add(gameObject);
    }

    public void OpenDungeon()
    {
        StartCoroutine(Opendungeondelay());
    }

    public IEnumerator Opendungeondelay()
    {
        // These steps run immediately, and only Open_Dungeon waits the 1.5 s. Element [1] of
        // anchoredPosition is the y offset of the map container, which is what gets saved.
        FloorManager.instance.ActivateOpenDungeon();
        FloorManaRef.UpdatePosition_DungeonMap(Parent.GetComponent<RectTransform>().anchoredPosition[1]);
        FloorManager.instance.DefaultSave();
        // The sibling index is cached before the wait and later passed, with the displayed name,
        // to Open_Dungeon.
        Index_Dungeon = transform.GetSiblingIndex();
        yield return new WaitForSeconds(1.5f);
        FloorManaRef.Open_Dungeon(DungeonName.text, Index_Dungeon);
    }

    public void CheckDungeon(int Index)
    {
        // Indices up to and including the unlocked one are playable. With 4 unlocked, index 4 is
        // enabled and index 5 is dimmed to grey 50/255 with its button off.
        if(Index <= FloorManaRef.ShareCurrentDungeon_Unlocked())
        {
            DungeonImg.color = new Color(1, 1, 1);
            // The clickable Button lives on the node's first child, not on the node itself.
            transform.GetChild(0).gameObject.GetComponent<Button>().enabled = true;
        }
        else
        {
            DungeonImg.color = new Color(50f/255f,50f/255f,50f/255f);
            transform.GetChild(0).gameObject.GetComponent<Button>().enabled = false;
        }
    }

    public void ShowHideSkull(int Index)
    {
        // Index 49 is the only index that shows the skull.
        if(Index == 49)
        {
            Skull_Img.enabled = true;
        }
        else
        {
            Skull_Img.enabled = false;
        }
    }

    public void DeterminePositionVis(int Pos)
    {
        // The column only changes the layout group's alignment, so 0, negative values and anything
        // above 2 all align right.
        if(Pos == 1)
        {
            HorizonBox_Ref.childAlignment = TextAnchor.MiddleLeft;
        }
        else if(Pos == 2)
        {
            HorizonBox_Ref.childAlignment = TextAnchor.MiddleCenter;
        }
        else
        {
            HorizonBox_Ref.childAlignment = TextAnchor.MiddleRight;
        }
    }

    public void ChooseDungeon_visuals()
    {
        // Any sprite in DifferentDungeons can be picked, so the array must not be empty.
        DungeonImg.sprite = DifferentDungeons[Random.Range(0,DifferentDungeons.Length)];
    }

    /// <summary>
    /// Current_Index is this node's sibling index. Index 0 has no predecessor, so it changes
    /// nothing.
    /// </summary>
    public void ChangeLine(int Current_Index)
    {
        if(Current_Index > 0)
        {
            var otherDungeonScript = Parent.transform.GetChild(Current_Index-1).GetComponent<Dungeon_Prefab>();

            if(Current_Index != Parent.transform.childCount-1)
            {
                otherDungeonScript.LineImg.enabled = false;
            }

            // Each pair of columns (previous, this) picks a line sprite, position, size and tilt
            // for the previous node. It also sets that node's height to 500 or 450 and adds the
            // same amount to Parent. The same column uses DifferentLines[1] as a straight 106x712
            // line. A one-column step uses sprite 0 at -8 degrees or sprite 2 at 9 degrees. An
            // outer-to-outer jump uses the wide sprite 4 or 3. Example: previous in column 1 and
            // this in column 3 gives a line at (259,245), size 866x713, a previous node of
            // 800x450, and Parent grows by 450.
            if(otherDungeonScript.PositionLine == 1)
            {
                if(PositionLine == 1)
                {
                    // Rotation is written only in the tilted cases, so here and in the other
                    // straight or wide cases the line keeps whatever rotation it already had.
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-20,229);
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(106,712);
                    otherDungeonScript.LineImg.sprite = DifferentLines[1];
                    otherDungeonScript.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(800,500);

                    // Parent grows by the same height given to the previous node, so each new link
                    // adds one row height to the container.
                    Parent.GetComponent<RectTransform>().sizeDelta = Parent.GetComponent<RectTransform>().sizeDelta + new Vector2(0,500);
                }
                else if(PositionLine == 2)
                {
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(117,225);
                    
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().transform.rotation = Quaternion.Euler(0,0,-8);
                                   
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(400,729);
                    otherDungeonScript.LineImg.sprite = DifferentLines[0];
                    otherDungeonScript.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(800,500);

                    Parent.GetComponent<RectTransform>().sizeDelta = Parent.GetComponent<RectTransform>().sizeDelta + new Vector2(0,500);
                }
                else
                {
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(259,245);
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(866,713);
                    otherDungeonScript.LineImg.sprite = DifferentLines[4];
                    otherDungeonScript.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(800,450);

                    Parent.GetComponent<RectTransform>().sizeDelta = Parent.GetComponent<RectTransform>().sizeDelta + new Vector2(0,450);
                }
            }

            // These checks are not chained with else, but the previous PositionLine can match at
            // most one of them, and a value outside 1-3 leaves the line untouched. Inside each
            // block, any value of this node's PositionLine other than 1 or 2 is treated as the
            // right column.
            if(otherDungeonScript.PositionLine == 2)
            {
                if(PositionLine == 1)
                {
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-112,147);
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().transform.rotation = Quaternion.Euler(0,0,9);                   
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(393,724);
                    otherDungeonScript.LineImg.sprite = DifferentLines[2];
                    otherDungeonScript.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(800,450);

                    Parent.GetComponent<RectTransform>().sizeDelta = Parent.GetComponent<RectTransform>().sizeDelta + new Vector2(0,450);
                }
                else if(PositionLine == 2)
                {
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-20,229);
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(106,712);
                    otherDungeonScript.LineImg.sprite = DifferentLines[1];
                    otherDungeonScript.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(800,500);

                    Parent.GetComponent<RectTransform>().sizeDelta = Parent.GetComponent<RectTransform>().sizeDelta + new Vector2(0,500);
                }
                else
                {
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(117,225);
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().transform.rotation = Quaternion.Euler(0,0,-8);
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(400,729);
                    otherDungeonScript.LineImg.sprite = DifferentLines[0];
                    otherDungeonScript.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(800,500);

                    Parent.GetComponent<RectTransform>().sizeDelta = Parent.GetComponent<RectTransform>().sizeDelta + new Vector2(0,500);
                }
            }

            if(otherDungeonScript.PositionLine == 3)
            {
                if(PositionLine == 1)
                {
                    // For the right-to-left jump the previous node is 500 tall, while the
                    // left-to-right jump uses 450.
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-248,190);
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(870,712);
                    otherDungeonScript.LineImg.sprite = DifferentLines[3];
                    otherDungeonScript.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(800,500);
                    Parent.GetComponent<RectTransform>().sizeDelta = Parent.GetComponent<RectTransform>().sizeDelta + new Vector2(0,500);
                }
                else if(PositionLine == 2)
                {
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-112,147);
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().transform.rotation = Quaternion.Euler(0,0,9);
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(393,724);
                    otherDungeonScript.LineImg.sprite = DifferentLines[2];
                    otherDungeonScript.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(800,450);
                    Parent.GetComponent<RectTransform>().sizeDelta = Parent.GetComponent<RectTransform>().sizeDelta + new Vector2(0,450);
                }
                else
                {
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-20,229);
                    otherDungeonScript.LineImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(106,712);
                    otherDungeonScript.LineImg.sprite = DifferentLines[1];
                    otherDungeonScript.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(800,500);
                    Parent.GetComponent<RectTransform>().sizeDelta = Parent.GetComponent<RectTransform>().sizeDelta + new Vector2(0,500);
                }
            }
        }
        
    }

    public void UpdateDungeonVis()
    {
        // Chooses a sprite from keywords in the displayed name, overriding the random pick from
        // ChooseDungeon_visuals. DifferentDungeons must hold at least 14 sprites because index 13
        // is used. A name with no keyword keeps its current sprite.
        string Name = DungeonName.text;

        // Checks run in order and the first match wins. "Cavern" is tested before "Cave", so a
        // name containing "Cavern" never reaches the tunnel sprites. A name containing both
        // "Castle" and "Mines" gets a castle sprite.
        if(Name.Contains("Castle") || Name.Contains("Palace") || Name.Contains("Dungeon"))
        {
            // Random.Range(0,3) yields 0, 1 or 2 with equal chance, one value per listed sprite.
            int randinteger = Random.Range(0,3);

            if(randinteger == 0)
            {
                DungeonImg.sprite = DifferentDungeons[0];
            }
            else if(randinteger == 1)
            {
                DungeonImg.sprite = DifferentDungeons[3];
            }
            else if(randinteger == 2)
            {
                DungeonImg.sprite = DifferentDungeons[5];
            }
        }
        else if(Name.Contains("Cavern") || Name.Contains("Caverns"))
        {
            int randinteger = Random.Range(0,3);

            if(randinteger == 0)
            {
                DungeonImg.sprite = DifferentDungeons[1];
            }
            else if(randinteger == 1)
            {
                DungeonImg.sprite = DifferentDungeons[11];
            }
            else if(randinteger == 2)
            {
                DungeonImg.sprite = DifferentDungeons[12];
            }
        }
        else if(Name.Contains("Crypt") || Name.Contains("Galleries") || Name.Contains("Catacombs") || Name.Contains("Tomb"))
        {
            int randinteger = Random.Range(0,2);

            if(randinteger == 0)
            {
                DungeonImg.sprite = DifferentDungeons[2];
            }
            else
            {
                DungeonImg.sprite = DifferentDungeons[13];
            }
        }
        else if(Name.Contains("Mountain") || Name.Contains("Mountains"))
        {
            int randinteger = Random.Range(0,2);

            if(randinteger == 0)
            {
                DungeonImg.sprite = DifferentDungeons[4];
            }
            else
            {
                DungeonImg.sprite = DifferentDungeons[6];
            }
        }
        else if(Name.Contains("Shrine") || Name.Contains("Temple"))
        {
            int randinteger = Random.Range(0,2);

            if(randinteger == 0)
            {
                DungeonImg.sprite = DifferentDungeons[7];
            }
            else
            {
                DungeonImg.sprite = DifferentDungeons[10];
            }
        }
        else if(Name.Contains("Tunnels") || Name.Contains("Cave"))
        {
            int randinteger = Random.Range(0,2);

            if(randinteger == 0)
            {
                DungeonImg.sprite = DifferentDungeons[8];
            }
            else
            {
                DungeonImg.sprite = DifferentDungeons[9];
            }
        }
        else if(Name.Contains("Mines"))
        {
            // Mines draw uniformly from seven sprites shared with the tunnel, cavern and mountain
            // groups.
            int randinteger = Random.Range(0,7);

            if(randinteger == 0)
            {
                DungeonImg.sprite = DifferentDungeons[8];
            }
            else if (randinteger == 1)
            {
                DungeonImg.sprite = DifferentDungeons[9];
            }
            else if (randinteger == 2)
            {
                DungeonImg.sprite = DifferentDungeons[1];
            }
            else if (randinteger == 3)
            {
                DungeonImg.sprite = DifferentDungeons[11];
            }
            else if (randinteger == 4)
            {
                DungeonImg.sprite = DifferentDungeons[12];
            }
            else if (randinteger == 5)
            {
                DungeonImg.sprite = DifferentDungeons[4];
            }
            else if (randinteger == 6)
            {
                DungeonImg.sprite = DifferentDungeons[6];
            }
        }
    }
}
