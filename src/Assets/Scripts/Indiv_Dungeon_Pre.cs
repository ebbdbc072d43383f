/*
 * Sets up one entry on a vertical dungeon map: a dungeon picture, a gate-keeper badge shown or
 * hidden, and a line drawn from the previous entry. Entries are children of Dungeon_Parents, and
 * their child order is their order on the map. DungeonCreated must run after the entry is parented
 * and its Position_Map and Is_GateKeeper are set. It takes the last child index as its own and
 * compares its column with the sibling just before it. SetCorrect_Positions applies the matching
 * line offset and entry height for a given index.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Indiv_Dungeon_Pre : MonoBehaviour
{
    //Private & Inherited Variables
    int Dungeon_Index;
    /// <summary>
    /// Container whose children are the map entries in order; both the index and the neighbour
    /// lookups come from it.
    /// </summary>
    [HideInInspector] public GameObject Dungeon_Parents;

    //Dungeon Information
    public Image Gate_Keepers;

    //Visual Dungeon Elements
    public Image Dungeon_Img;
    public TextMeshProUGUI Dungeon_Name;
    public Image Line_Img;

    [HideInInspector] public bool     Unlocked;
    [HideInInspector] public bool     Is_GateKeeper;
    [HideInInspector] public int      Position_Map; // 1:Left, 2:Middle, 3:Right
    public            int      Next_Position;

    //Visuals per Dungeon
    public Sprite[] Different_Lines;
    /// <summary>
    /// Needs at least three sprites, since indices 0 to 2 are read; Different_Lines likewise needs
    /// five, as LineRules reads indices 0 to 4.
    /// </summary>
    public Sprite[] DifferentDungeons;

    public void DungeonCreated()
    {
        // Assumes this entry is the newest child. With 5 children the index is 4, and LineRules
        // then reads child 3 as the previous entry.
        Dungeon_Index = (Dungeon_Parents.transform.childCount - 1);
        HideGateKeeper();
        Choose_Random_visuals();
        LineRules();
    }

    void HideGateKeeper()
    {
        if (Is_GateKeeper)   { Gate_Keepers.enabled = true; }
        else                 { Gate_Keepers.enabled = false; }
    }

    void Choose_Random_visuals()
    {
        // Int bounds exclude 4, so each of the three pictures is equally likely. Each gets its own
        // source size scaled by 0.13, so the first shows at about 127 by 219 units.
        int Rand = UnityEngine.Random.Range(1, 4);
        if (Rand == 1) { Dungeon_Img.sprite = DifferentDungeons[0]; Dungeon_Img.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(975f, 1684f); Dungeon_Img.transform.localScale = new Vector3(0.13f, 0.13f, 1); } 
        else if(Rand == 2) { Dungeon_Img.sprite = DifferentDungeons[1]; Dungeon_Img.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(1291f, 1692f); Dungeon_Img.transform.localScale = new Vector3(0.13f, 0.13f, 1); } 
        else if(Rand == 3) { Dungeon_Img.sprite = DifferentDungeons[2]; Dungeon_Img.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(1779f, 2399f); Dungeon_Img.transform.localScale = new Vector3(0.13f, 0.13f, 1); }
    }

    void LineRules()
    {
        // The first entry has no predecessor and keeps whatever line the prefab holds.
        if (Dungeon_Parents.transform.childCount >= 2)
        {
            // Line choice depends only on the previous and current columns. The same column uses
            // Different_Lines[1] at 106 wide, and neighbouring columns use index 0 or 2 at about
            // 393 wide. A jump across the map uses index 3 or 4 at about 870 wide. For example,
            // previous left (1) and current right (3) gives Different_Lines[3] sized 866 by 713.
            if (Dungeon_Parents.transform.GetChild(Dungeon_Index - 1).GetComponent<Indiv_Dungeon_Pre>().Position_Map == 1)
            {
                if (Position_Map == 1) { Line_Img.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(106f, 712f); Line_Img.sprite = Different_Lines[1]; }
                else if (Position_Map == 2) { Line_Img.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(393f, 724f); Line_Img.sprite = Different_Lines[0]; }
                else { Line_Img.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(866f, 713f); Line_Img.sprite = Different_Lines[3]; }
            }
            else if (Dungeon_Parents.transform.GetChild(Dungeon_Index - 1).GetComponent<Indiv_Dungeon_Pre>().Position_Map == 2)
            {
                if (Position_Map == 1) { Line_Img.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(393f, 724f); Line_Img.sprite = Different_Lines[2]; }
                else if (Position_Map == 2) { Line_Img.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(106f, 712f); Line_Img.sprite = Different_Lines[1]; }
                else { Line_Img.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(393f, 729f); Line_Img.sprite = Different_Lines[0]; }
            }
            else
            {
                if (Position_Map == 1) { Line_Img.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(870f, 712f); Line_Img.sprite = Different_Lines[4]; }
                else if (Position_Map == 2) { Line_Img.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(393f, 724f); Line_Img.sprite = Different_Lines[2]; }
                else { Line_Img.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(106f, 712f); Line_Img.sprite = Different_Lines[1]; }
            }
        }
    }

    //Manages Correct positioning of dungeon prefabs
    public void SetCorrect_Positions(int ItemIndex)
    {
        // ItemIndex is passed in rather than taken from Dungeon_Index. It must be this entry's
        // position among the children for the previous sibling to be the right one.
        if(ItemIndex >= 1)
        {
            // Besides moving the line, each case sets the entry's height from how far the column
            // changes, keeping its width. The same column gives 450, a one-column step 500, and a
            // full jump 360.
            if (Dungeon_Parents.transform.GetChild(ItemIndex - 1).GetComponent<Indiv_Dungeon_Pre>().Position_Map == 1)
            {
                if (Position_Map == 1) { Line_Img.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -273); this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.gameObject.GetComponent<RectTransform>().sizeDelta.x, 450); }
                else if (Position_Map == 2) { Line_Img.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-98, -268); this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.gameObject.GetComponent<RectTransform>().sizeDelta.x, 500); }
                else { Line_Img.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-254, -167); this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.gameObject.GetComponent<RectTransform>().sizeDelta.x, 360); }
            }
            else if (Dungeon_Parents.transform.GetChild(ItemIndex - 1).GetComponent<Indiv_Dungeon_Pre>().Position_Map == 2)
            {
                if (Position_Map == 1) { Line_Img.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(115, -270); this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.gameObject.GetComponent<RectTransform>().sizeDelta.x, 500); }
                else if (Position_Map == 2) { Line_Img.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -273); this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.gameObject.GetComponent<RectTransform>().sizeDelta.x, 450); }
                else { Line_Img.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-98, -268); this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.gameObject.GetComponent<RectTransform>().sizeDelta.x, 500); }
            }
            else
            {
                if (Position_Map == 1) { Line_Img.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(232, -298); this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.gameObject.GetComponent<RectTransform>().sizeDelta.x, 360); }
                else if (Position_Map == 2) { Line_Img.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(115, -270); this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.gameObject.GetComponent<RectTransform>().sizeDelta.x, 500); }
                else { Line_Img.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -273); this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.gameObject.GetComponent<RectTransform>().sizeDelta.x, 450);  }
            }
        }
        else
        {
            // The first entry only gets the 450 height; its line is not moved.
            this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.gameObject.GetComponent<RectTransform>().sizeDelta.x, 450);
        }
    }

    //Used to Change initial creation of dungeons where Line & rect transform sizes are set through the inspector
    public void UpdateItemSizePosition()
    {
        // Only entries whose line sprite asset is named Way_MM are changed; any other name leaves
        // the entry untouched.
        if(Line_Img.sprite.name == "Way_MM") { Line_Img.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 234); this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(this.gameObject.GetComponent<RectTransform>().sizeDelta.x, 450f); }
    }

    public void printText()
    {
        // Writes the displayed dungeon name to the Unity console.
        print(Dungeon_Name.text);
    }
}
