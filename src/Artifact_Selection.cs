/*
 * Builds the artifact offer for a selection screen. In Basic_Scene, Awake merges the shared and
 * per-character artifact arrays and hands the list to FloorManager. In any other scene, Start lays
 * out three or four cards depending on ShareIrcel_Grace, sets Ircels_Will_amount to 1 or 0 from
 * ShareIrcels_Will, and then calls Choose_Artifacts. Choose_Artifacts clears and refills tier
 * lists keyed by Drop_Rate and rolls one artifact per card through Randomize_Artifact, whose odds
 * depend on the active character's name read in Start. Each card then gets the references its
 * Artifact_Display needs to open a description.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

///<summary>Artifact Selection script hadles the generation of artifacts based on a random number </summary>

public class Artifact_Selection : MonoBehaviour
{
    [Header("Scene Script Ref")]
    public FloorManager Floor_Mana_Ref;
    public GameObject Canvas_Reference;
    public GameObject Button_Ad;
    [HideInInspector] public GameObject Artifact_1;
    [HideInInspector] public GameObject Artifact_2;
    [HideInInspector] public GameObject Artifact_3;
    [HideInInspector] public GameObject Artifact_4;
    public GameObject FadeToBlack;

    /// <summary>
    /// Filled only in Basic_Scene; in other scenes it stays empty.
    /// </summary>
    [HideInInspector] public List<Artifact> Complete_Artifact_List = new List<Artifact>();
    public Artifact [] Different_Artifacts_all;
    public Artifact [] Different_Artifacts_Queen;
    public Artifact [] Different_Artifacts_Jester;
    public Artifact [] Different_Artifacts_Gold_Seeker;

    /// <summary>
    /// Read from FloorManager in Start and matched against literal names in Randomize_Artifact.
    /// </summary>
    private string Current_Character;

    /// <summary>
    /// Tier lists, rebuilt on every Choose_Artifacts call. The shared arrays feed the _All lists,
    /// which every character can fall back to.
    /// </summary>
    List<Artifact> Normal_All = new List<Artifact>();
    List<Artifact> Rare_All = new List<Artifact>();
    List<Artifact> Legendary_All = new List<Artifact>();

    List<Artifact> Normal_Queen = new List<Artifact>();
    List<Artifact> Rare_Queen = new List<Artifact>();
    List<Artifact> Legendary_Queen = new List<Artifact>();

    /// <summary>
    /// The Jester has only two tiers, split by drop rates 90 and 10.
    /// </summary>
    List<Artifact> Normal_Jester = new List<Artifact>();
    List<Artifact> Legendary_Jester = new List<Artifact>();

    List<Artifact> Normal_Gold = new List<Artifact>();
    List<Artifact> Rare_Gold = new List<Artifact>();
    List<Artifact> Legendary_Gold = new List<Artifact>();

    /// <summary>
    /// Adds the arrays in the order shared, Queen, Jester, Gold Seeker. An artifact listed in two
    /// arrays appears twice in the list given to FloorManager.
    /// </summary>
    private void Awake()
    {
        if (SceneManager.GetActiveScene().name == "Basic_Scene")
        {
            

            foreach (Artifact current_artifact in Different_Artifacts_all)
            {
                Complete_Artifact_List.Add(current_artifact);
            }
            foreach (Artifact current_artifact in Different_Artifacts_Queen)
            {
                Complete_Artifact_List.Add(current_artifact);
            }
            foreach (Artifact current_artifact in Different_Artifacts_Jester)
            {
                Complete_Artifact_List.Add(current_artifact);
            }
            foreach (Artifact current_artifact in Different_Artifacts_Gold_Seeker)
            {
                Complete_Artifact_List.Add(current_artifact);
            }

            Floor_Mana_Ref.Update_ArtifactList(Complete_Artifact_List);
        }
    }
    void Start()
    {
        // Set before Choose_Artifacts runs below, since every roll branches on this name.
        Current_Character = Floor_Mana_Ref.GetComponent<FloorManager>().Active_Character().Name;
        if (SceneManager.GetActiveScene().name != "Basic_Scene")
        {
            if (Floor_Mana_Ref.ShareIrcel_Grace() == true)
            {
                Show_All_Four();
            }
            else
            {
                Show_Only_Three();
            }

            // An amount of 1 lets Artifact_Description keep the screen open after the first
            // confirmation and advance on the second.
            if (Floor_Mana_Ref.ShareIrcels_Will() == true)
            {
                Floor_Mana_Ref.Ircels_Will_amount = 1;
            }
            else
            {
                Floor_Mana_Ref.Ircels_Will_amount = 0;
            }
            // Runs after the layout calls. In the three-card layout Artifact_4 is inactive but
            // still gets an artifact assigned.
            Choose_Artifacts();
        }

        if (SceneManager.GetActiveScene().name != "Artifact_Selection_Scene")
        {
            // The fade-in animation plays only in Basic_Scene and only when FadeToBlack starts
            // active.
            if (SceneManager.GetActiveScene().name == "Basic_Scene" && FadeToBlack.activeSelf == true)
            {
                FadeToBlack.GetComponent<Animator>().SetBool("OpenAnimation", true);
            }
        }
    }

    /// <summary>
    /// Checked every frame: once the extra pick has been used and Ircels_Will_amount has dropped to
    /// 0, Button_Ad is hidden in the selection scene.
    /// </summary>
    private void Update()
    {
        if (Floor_Mana_Ref.ShareIrcels_Will() == true)
        {
            if (Floor_Mana_Ref.Ircels_Will_amount == 0)
            {
                if (SceneManager.GetActiveScene().name == "Artifact_Selection_Scene")
                {
                    Button_Ad.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Two-by-two grid: columns at x = -150 and 150, rows at y = 70 and -225, relative to each
    /// card's anchor.
    /// </summary>
    private void Show_All_Four()
    {
        Artifact_1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-150f, 70f);
        Artifact_2.GetComponent<RectTransform>().anchoredPosition = new Vector2(150f, 70f);
        Artifact_3.GetComponent<RectTransform>().anchoredPosition = new Vector2(-150f, -225f);
        Artifact_4.GetComponent<RectTransform>().anchoredPosition = new Vector2(150f, -225f);
    }

    /// <summary>
    /// Single row spaced 260 units apart, with the fourth card hidden.
    /// </summary>
    private void Show_Only_Three()
    {
        Artifact_1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-260f, 0f);
        Artifact_2.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        Artifact_3.GetComponent<RectTransform>().anchoredPosition = new Vector2(260f, 0f);
        Artifact_4.SetActive(false);
    }

    /// <summary>
    /// Sorts by exact Drop_Rate only. Shared, Queen and Gold Seeker artifacts use 70, 20 and 10,
    /// while Jester artifacts use 90 and 10. An artifact with any other value, such as a Jester one
    /// at 70 or a shared one at 50, joins no list and can never be rolled. The Drop_Rate numbers
    /// only pick a list; the odds themselves come from Randomize_Artifact.
    /// </summary>
    private void Organise_Artifacts()
    {
        foreach (Artifact Arti in Different_Artifacts_all)
        {
            if (Arti.Drop_Rate == 70)
            {
                Normal_All.Add(Arti);
            }
            else if (Arti.Drop_Rate == 20)
            {
                Rare_All.Add(Arti);
            }
            else if (Arti.Drop_Rate == 10)
            {
                Legendary_All.Add(Arti);
            }
        }
        foreach (Artifact Arti in Different_Artifacts_Queen)
        {
            if (Arti.Drop_Rate == 70)
            {
                Normal_Queen.Add(Arti);
            }
            else if (Arti.Drop_Rate == 20)
            {
                Rare_Queen.Add(Arti);
            }
            else if (Arti.Drop_Rate == 10)
            {
                Legendary_Queen.Add(Arti);
            }
        }
        foreach (Artifact Arti in Different_Artifacts_Gold_Seeker)
        {
            if (Arti.Drop_Rate == 70)
            {
                Normal_Gold.Add(Arti);
            }
            else if (Arti.Drop_Rate == 20)
            {
                Rare_Gold.Add(Arti);
            }
            else if (Arti.Drop_Rate == 10)
            {
                Legendary_Gold.Add(Arti);
            }
        }
        foreach (Artifact Arti in Different_Artifacts_Jester)
        {
            if (Arti.Drop_Rate == 90)
            {
                Normal_Jester.Add(Arti);
            }
            else if (Arti.Drop_Rate == 10)
            {
                Legendary_Jester.Add(Arti);
            }
        }
    }

    /// <summary>
    /// Needed because Organise_Artifacts only appends; without clearing, a second Choose_Artifacts
    /// call would leave every list holding duplicates.
    /// </summary>
    private void Empty_All()
    {
        Normal_All.Clear();
        Rare_All.Clear();
        Legendary_All.Clear();
        Normal_Queen.Clear();
        Rare_Queen.Clear();
        Legendary_Queen.Clear();
        Normal_Jester.Clear();
        Legendary_Jester.Clear();
        Normal_Gold.Clear();
        Rare_Gold.Clear();
        Legendary_Gold.Clear();
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so (1, 101) gives 1 to 100 and (1,
    /// 11) gives 1 to 10. The tier roll maps 1-80 to normal, 81-95 to rare and 96-100 to legendary
    /// (80, 15 and 5 percent), then picks uniformly inside the tier. Any name other than the four
    /// checked returns null. Every list a roll can reach must be non-empty, since Range(0, 0) gives
    /// index 0 and indexing an empty list throws.
    /// </summary>
    public Artifact Randomize_Artifact()
    {
        Artifact chosen = null;

        if (Current_Character == "Adventurer")
        {
            int Roll = Random.Range(1, 101);
            if (Roll <= 80)
            {
                int Index = Random.Range(0, Normal_All.Count);
                chosen = Normal_All[Index];
            }
            else if (Roll > 80 && Roll <= 95)
            {
                int Index = Random.Range(0, Rare_All.Count);
                chosen = Rare_All[Index];
            }
            else
            {
                int Index = Random.Range(0, Legendary_All.Count);
                chosen = Legendary_All[Index];
            }
        }
        else if (Current_Character == "Queen")
        {
            // Rolls of 9 or 10, a 20 percent chance, draw from the Queen's own lists; otherwise
            // the shared lists are used. For example, 9 and then 90 yields a Rare_Queen artifact.
            if (Random.Range(1, 11) > 8)
            {
                int Roll = Random.Range(1, 101);
                if (Roll <= 80)
                {
                    int Index = Random.Range(0, Normal_Queen.Count);
                    chosen = Normal_Queen[Index];
                }
                else if (Roll > 80 && Roll <= 95)
                {
                    int Index = Random.Range(0, Rare_Queen.Count);
                    chosen = Rare_Queen[Index];
                }
                else
                {
                    int Index = Random.Range(0, Legendary_Queen.Count);
                    chosen = Legendary_Queen[Index];
                }
            }
            else
            {
                int Roll = Random.Range(1, 101);
                if (Roll <= 80)
                {
                    int Index = Random.Range(0, Normal_All.Count);
                    chosen = Normal_All[Index];
                }
                else if (Roll > 80 && Roll <= 95)
                {
                    int Index = Random.Range(0, Rare_All.Count);
                    chosen = Rare_All[Index];
                }
                else
                {
                    int Index = Random.Range(0, Legendary_All.Count);
                    chosen = Legendary_All[Index];
                }
            }

        }
        else if (Current_Character == "Jester")
        {
            // Same 20 percent gate. The Jester's own pool splits 90/10, and its shared fallback
            // uses odds of 70/20/10 instead of 80/15/5.
            if (Random.Range(1, 11) > 8)
            {
                if (Random.Range(1, 101) <= 90)
                {
                    int Index = Random.Range(0, Normal_Jester.Count);
                    chosen = Normal_Jester[Index];
                }
                else
                {
                    int Index = Random.Range(0, Legendary_Jester.Count);
                    chosen = Legendary_Jester[Index];
                }
            }
            else
            {
                int Roll = Random.Range(1, 101);
                if (Roll <= 70)
                {
                    int Index = Random.Range(0, Normal_All.Count);
                    chosen = Normal_All[Index];
                }
                else if (Roll > 70 && Roll <= 90)
                {
                    int Index = Random.Range(0, Rare_All.Count);
                    chosen = Rare_All[Index];
                }
                else
                {
                    int Index = Random.Range(0, Legendary_All.Count);
                    chosen = Legendary_All[Index];
                }
            }

        }
        else if (Current_Character == "Gold Seeker")
        {
            // Gold Seeker follows the Queen's pattern with its own lists.
            if (Random.Range(1, 11) > 8)
            {
                int Roll = Random.Range(1, 101);
                if (Roll <= 80)
                {
                    int Index = Random.Range(0, Normal_Gold.Count);
                    chosen = Normal_Gold[Index];
                }
                else if (Roll > 80 && Roll <= 95)
                {
                    int Index = Random.Range(0, Rare_Gold.Count);
                    chosen = Rare_Gold[Index];
                }
                else
                {
                    int Index = Random.Range(0, Legendary_Gold.Count);
                    chosen = Legendary_Gold[Index];
                }
            }
            else
            {
                int Roll = Random.Range(1, 101);
                if (Roll <= 80)
                {
                    int Index = Random.Range(0, Normal_All.Count);
                    chosen = Normal_All[Index];
                }
                else if (Roll > 80 && Roll <= 95)
                {
                    int Index = Random.Range(0, Rare_All.Count);
                    chosen = Rare_All[Index];
                }
                else
                {
                    int Index = Random.Range(0, Legendary_All.Count);
                    chosen = Legendary_All[Index];
                }
            }
        }
        return chosen;
    }

    /// <summary>
    /// Each card rolls independently, so two cards can show the same artifact. Parent_Canvas,
    /// FloorManager_ref and ArtifactSelection are what Artifact_Display later hands to the
    /// description popup.
    /// </summary>
    public void Choose_Artifacts()
    {
        Empty_All();
        Organise_Artifacts();
        Artifact_1.GetComponent<Artifact_Display>().Artifact_Chosen = Randomize_Artifact();
        Artifact_1.GetComponent<Artifact_Display>().Parent_Canvas = Canvas_Reference;
        Artifact_1.GetComponent<Artifact_Display>().FloorManager_ref = Floor_Mana_Ref;
        Artifact_1.GetComponent<Artifact_Display>().ArtifactSelection = gameObject;
        Artifact_2.GetComponent<Artifact_Display>().Artifact_Chosen = Randomize_Artifact();
        Artifact_2.GetComponent<Artifact_Display>().Parent_Canvas = Canvas_Reference;
        Artifact_2.GetComponent<Artifact_Display>().FloorManager_ref = Floor_Mana_Ref;
        Artifact_2.GetComponent<Artifact_Display>().ArtifactSelection = gameObject;
        Artifact_3.GetComponent<Artifact_Display>().Artifact_Chosen = Randomize_Artifact();
        Artifact_3.GetComponent<Artifact_Display>().Parent_Canvas = Canvas_Reference;
        Artifact_3.GetComponent<Artifact_Display>().FloorManager_ref = Floor_Mana_Ref;
        Artifact_3.GetComponent<Artifact_Display>().ArtifactSelection = gameObject;
        Artifact_4.GetComponent<Artifact_Display>().Artifact_Chosen = Randomize_Artifact();
        Artifact_4.GetComponent<Artifact_Display>().Parent_Canvas = Canvas_Reference;
        Artifact_4.GetComponent<Artifact_Display>().FloorManager_ref = Floor_Mana_Ref;
        Artifact_4.GetComponent<Artifact_Display>().ArtifactSelection = gameObject;
    }
}
