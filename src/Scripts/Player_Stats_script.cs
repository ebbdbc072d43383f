/*
 * Fills the character stats panel from FloorManager's active character and lists the artifacts
 * held. Awake merges the four artifact groups into one lookup list before Start uses it. Start
 * writes the text fields, sets the XP slider, and builds one artifact entry for each match in the
 * manager's artifact inventory. Close_Stats marks the manager Alive again, shrinks the panel, and
 * destroys it once the shrink time has passed.
 */
using TMPro;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Player_Stats_script : MonoBehaviour
{
    [HideInInspector] public FloorManager Floor_Mana_Ref;
    public TextMeshProUGUI[] Textboxes;
    public TextMeshProUGUI GemCount;
    public Image Character_Img;
    public Slider XP_Slider;
    [Space(3)]
    [Header("Artifact Stuff")]
    public GameObject Artifact_Parents;
    public GameObject Artifact_Individuals;
    
    public List<Artifact> Queen_Artifacts = new List<Artifact> ();
    public List<Artifact> Gold_Artifacts = new List<Artifact> ();
    public List<Artifact> Jester_Artifacts = new List<Artifact> ();
    public List<Artifact> Common_Artifacts = new List<Artifact> ();

    /// <summary>
    /// Every known artifact, in the order Common, Queen, Gold, Jester. An artifact listed in two
    /// groups appears twice here and is shown twice.
    /// </summary>
    List<Artifact> Complete_Artifact_List = new List<Artifact>();

    /// <summary>
    /// The artifacts shown in this panel; their count sets the content height.
    /// </summary>
    List<Artifact> Objects_Artifacts = new List<Artifact>();

    
    void Awake()
    {
        foreach (var Artifacts in Common_Artifacts)
        {
            Complete_Artifact_List.Add(Artifacts);
        }

        foreach (var Artifacts in Queen_Artifacts)
        {
            Complete_Artifact_List.Add(Artifacts);
        }

        foreach (var Artifacts in Gold_Artifacts)
        {
            Complete_Artifact_List.Add(Artifacts);
        }

        foreach (var Artifacts in Jester_Artifacts)
        {
            Complete_Artifact_List.Add(Artifacts);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        Objects_Artifacts.Clear();
        Textboxes[0].text = Floor_Mana_Ref.Convert_Money_Text(Floor_Mana_Ref.Active_Character().Health) + " / " + Floor_Mana_Ref.Convert_Money_Text(Floor_Mana_Ref.Active_Character().Max_Health);
        // The base is the total minus the level bonus of two per AttackLvl. For example, Attack 14
        // with AttackLvl 3 shows 8 and +6. Armor takes off one per ArmorLvl.
        Textboxes[1].text = (FloorManager.instance.Active_Character().Attack - 2 * FloorManager.instance.Active_Character().AttackLvl).ToString();
        Textboxes[2].text = "+" + (2 * FloorManager.instance.Active_Character().AttackLvl).ToString();
        Textboxes[3].text = (FloorManager.instance.Active_Character().Armor - FloorManager.instance.Active_Character().ArmorLvl).ToString();
        Textboxes[4].text = "+" + (FloorManager.instance.Active_Character().ArmorLvl).ToString();
        Textboxes[5].text = "Lvl " + Floor_Mana_Ref.Active_Character().Level.ToString();
        // XP needed is Level times 15 plus 115, for example 145 at level 2. Update_Slider uses the
        // same formula, so the two must change together.
        Textboxes[6].text = Floor_Mana_Ref.Active_Character().XP.ToString() + "/" + (Floor_Mana_Ref.Active_Character().Level * 15 + 115).ToString();
        Textboxes[7].text = FloorManager.instance.Active_Character().Name;
        Character_Img.sprite = Floor_Mana_Ref.Active_Character().Image;
        GemCount.text = FloorManager.instance.Share_Amount_LifeStones().ToString();

        Update_Slider();
        Add_Stuff_List();
    }

    
    public void Add_Stuff_List()
    {
        if (Floor_Mana_Ref.Share_Artifact_Inventory().Count > 0)
        {
            // Each entry from index 1 is compared with every artifact name. On a match, the entry
            // before it is parsed as the quantity, and int.Parse throws if that entry is not a
            // whole number.
            for (int Counter = 1; Counter < Floor_Mana_Ref.Share_Artifact_Inventory().Count; Counter++)
            {


                foreach (var Artifacts in Complete_Artifact_List)
                {
                    if (Artifacts.Name == Floor_Mana_Ref.Share_Artifact_Inventory()[Counter])
                    {
                        Objects_Artifacts.Add(Artifacts);
                        Add_Artifact_To_visible_Inventory(Artifacts, int.Parse(Floor_Mana_Ref.Share_Artifact_Inventory()[Counter - 1]));
                    }


                }

            }
        }

        // The height is 145 units per artifact less 10, so three artifacts give 425.
        Artifact_Parents.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 145 * Objects_Artifacts.Count - 10);
    }

    void Add_Artifact_To_visible_Inventory(Artifact New_Arti, int quantity)
    {
        
        // Resizes using a count that already includes New_Arti, because Add_Stuff_List adds it to
        // Objects_Artifacts before calling.
        Artifact_Parents.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,145 *  Objects_Artifacts.Count - 10);
        GameObject Clone_item = Instantiate(Artifact_Individuals, new Vector3(0, 0, 0), Quaternion.Euler(0,0,0));
        // SetParent keeps world scale by default, so the local scale is reset to 1 afterwards.
        Clone_item.transform.SetParent(Artifact_Parents.transform);
        Clone_item.transform.localScale = new Vector3(1, 1, 1);
        Clone_item.GetComponent<Artif_Chara_Description>().Displayed_Artifact = New_Arti;
        Clone_item.GetComponent<Artif_Chara_Description>().Quantity = quantity;
    }

    void Update_Slider()
    {
        XP_Slider.maxValue = Floor_Mana_Ref.Active_Character().Level * 15 + 115;
        XP_Slider.minValue = 0;
        XP_Slider.value = Floor_Mana_Ref.Active_Character().XP;
    }

    public void Close_Stats()
    {
        Floor_Mana_Ref.Alive = true;
       
        // With Backwards set, the panel shrinks from (1,1,0) to zero. The 0.3 second destroy delay
        // matches the shrink time at speed 1.
        StartCoroutine(Scale_Item(gameObject, new Vector3(0, 0, 0), new Vector3(1, 1, 0), 0.3f, 1.0f, true));

        StartCoroutine(WaitToDestroy(0.3f, gameObject));
    }

    public IEnumerator Scale_Item(GameObject Object, Vector3 a, Vector3 b, float time, float Speed, bool Backwards)
    {
        float i = 0.0f;
        // i advances by deltaTime times Speed / time, and Vector3.Lerp clamps at 1. With time 0.3
        // and Speed 1, the scale reaches its end in about 0.3 seconds.
        float rate = (1.0f / time) * Speed;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            if (Backwards == true)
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
    IEnumerator WaitToDestroy(float Time_delay, GameObject ToBeDestroyed)
    {
        yield return new WaitForSeconds(Time_delay);

        Destroy(ToBeDestroyed);
    }
}
