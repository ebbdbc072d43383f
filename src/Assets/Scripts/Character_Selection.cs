/*
 * Drives a character selection screen from the state held by FloorManager. Start and every Update
 * show or hide each character button from the Unlocked_Character flags. The button at index 4 is
 * hidden, shown as a dark "???" or named Tom, depending on the count from Share_Tom_Pieces. Each
 * frame the stats panel and XP slider are filled either from FloorManager's active character or,
 * once LookAt_Tom has been called, from the TomChara asset. The other LookAt_ handlers switch the
 * active character through OutloopRef and save its name with SaveManager.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Character_Selection : MonoBehaviour
{

    public GameObject Level_Manager;
    public GameObject[] Different_Characters;
    public TextMeshProUGUI[] Different_TextBoxes;
    public Image Character_Img;
    public Slider XP_Slider;


    /// <summary>
    /// Starts as null, which is not "Tom", so the panel shows the active character until LookAt_Tom
    /// is called.
    /// </summary>
    private string Selected_Character;



    public Character TomChara;


    [SerializeField] public TextMeshProUGUI GemCount;

    // Start is called before the first frame update
    void Start()
    {

        // The loop runs to Unlocked_Character.Count, so Different_Characters needs at least that
        // many entries, and button i matches unlock flag i.
        for (int i = 0; i < Level_Manager.GetComponent<FloorManager>().Unlocked_Character.Count; i++)
        {
            if (Level_Manager.GetComponent<FloorManager>().Unlocked_Character[i])
            {
                Different_Characters[i].SetActive(true);

            }
            else
            {
                Different_Characters[i].SetActive(false);
            }

        }



        // With 1 to 49 pieces the button is blacked out and labelled "???" (for example, 30
        // pieces). From 50 up it turns grey and reads "Tom". With 0 pieces neither branch runs and
        // the button keeps its look from the scene.
        if (Level_Manager.GetComponent<FloorManager>().Share_Tom_Pieces() >= 1 && Level_Manager.GetComponent<FloorManager>().Share_Tom_Pieces() < 50)
        {

            Different_Characters[4].GetComponent<Image>().color = new Color(0, 0, 0, 1);
            Different_Characters[4].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "???";


        }
        else if (Level_Manager.GetComponent<FloorManager>().Share_Tom_Pieces() >= 50)
        {
            // 153/255 gives a mid grey (about 0.6 on each channel).
            Different_Characters[4].GetComponent<Image>().color = new Color(153f / 255f, 153f / 255f, 153f / 255f, 1);
            Different_Characters[4].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Tom";
        }



    }

    // Update is called once per frame
    void Update()
    {
        // The gem count is read every frame, so changes made elsewhere show at once.
        GemCount.text = FloorManager.instance.Share_Amount_LifeStones().ToString();


        // This repeats the unlock pass from Start each frame, so characters unlocked while the
        // screen is open appear without reloading it.
        for (int i = 0; i < Level_Manager.GetComponent<FloorManager>().Unlocked_Character.Count; i++)
        {

            if (Level_Manager.GetComponent<FloorManager>().Unlocked_Character[i])
            {
                Different_Characters[i].SetActive(true);

            }
            else
            {
                Different_Characters[i].SetActive(false);
            }
        }




        if (Selected_Character != "Tom")
        {
            Different_TextBoxes[0].text = Level_Manager.GetComponent<FloorManager>().Active_Character().Name;
            Different_TextBoxes[1].text = Level_Manager.GetComponent<FloorManager>().Active_Character().Max_Health.ToString();
            // The base attack is shown with the level bonus of 2 per AttackLvl removed, and the
            // bonus goes in the next box. For example, Attack 14 with AttackLvl 3 shows "8" and
            // "+6".
            Different_TextBoxes[2].text = (FloorManager.instance.Active_Character().Attack - 2 * FloorManager.instance.Active_Character().AttackLvl).ToString();
            Different_TextBoxes[3].text = "+" + (2 * FloorManager.instance.Active_Character().AttackLvl).ToString();
            // Armor is split the same way at 1 per ArmorLvl: Armor 7 with ArmorLvl 2 shows "5" and
            // "+2".
            Different_TextBoxes[4].text = (FloorManager.instance.Active_Character().Armor - FloorManager.instance.Active_Character().ArmorLvl).ToString();
            Different_TextBoxes[5].text = "+" + FloorManager.instance.Active_Character().ArmorLvl.ToString();
            // The XP needed is Level*15+115, so level 3 needs 160. Update_Slider uses the same
            // formula, and the two must stay equal.
            Different_TextBoxes[6].text = Level_Manager.GetComponent<FloorManager>().Active_Character().XP.ToString() + " / " + (Level_Manager.GetComponent<FloorManager>().Active_Character().Level * 15 + 115).ToString();
            Different_TextBoxes[7].text = "LVL " + Level_Manager.GetComponent<FloorManager>().Active_Character().Level.ToString();

            Character_Img.sprite = Level_Manager.GetComponent<FloorManager>().Active_Character().Image;
            Update_Slider();

        }
        else
        {
            // With Tom selected and 0 pieces, neither branch runs and every box keeps its previous
            // text.
            if (Level_Manager.GetComponent<FloorManager>().Share_Tom_Pieces() >= 1 && Level_Manager.GetComponent<FloorManager>().Share_Tom_Pieces() < 50)
            {
                Different_Characters[4].GetComponent<Image>().color = new Color(0, 0, 0, 1);
                Different_Characters[4].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "???";

                Different_TextBoxes[0].text = "немного задан вопрос";
                Different_TextBoxes[1].text = "????";
                Different_TextBoxes[2].text = "??";
                Different_TextBoxes[3].text = "+ ??";
                Different_TextBoxes[4].text = "??";
                Different_TextBoxes[5].text = "+ ??";
                Different_TextBoxes[6].text = "?? / ??";
                Different_TextBoxes[7].text = "LVL ?";

                // The portrait is still the active character's, not Tom's, while Tom is
                // unrevealed.
                Character_Img.sprite = Level_Manager.GetComponent<FloorManager>().Active_Character().Image;

            }

            else if (Level_Manager.GetComponent<FloorManager>().Share_Tom_Pieces() >= 50)
            {
                Different_Characters[4].GetComponent<Image>().color = new Color(153f / 255f, 153f / 255f, 153f / 255f, 1);
                Different_Characters[4].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Tom";
                Different_TextBoxes[0].text = TomChara.Name;
                Different_TextBoxes[1].text = TomChara.Max_Health.ToString();
                Different_TextBoxes[2].text = (TomChara.Attack).ToString();
                // Tom's bonuses use 10 per AttackLvl and 9 per ArmorLvl. His Attack and Armor are
                // shown whole, without the bonus taken out.
                Different_TextBoxes[3].text = "+ " + ((TomChara.AttackLvl * 10)).ToString();
                Different_TextBoxes[4].text = TomChara.Armor.ToString();
                Different_TextBoxes[5].text = "+" + (TomChara.ArmorLvl * 9).ToString();
                // Tom's XP cap is fixed at 999, and the slider below uses the same maximum.
                Different_TextBoxes[6].text = "" + TomChara.XP.ToString() + " / " + (999).ToString();
                Different_TextBoxes[7].text = "LVL " + TomChara.Level.ToString();

                Character_Img.sprite = TomChara.Image;
                // minValue is not set here, so it keeps whatever Update_Slider or the inspector
                // last gave it.
                XP_Slider.maxValue = 999;
                XP_Slider.value = TomChara.XP;
            }

        }

    }



    /// <summary>
    /// Select_ runs first so that Active_Character() already returns the new character when its
    /// Name is copied into SaveManager and saved.
    /// </summary>
    public void LookAt_Adventurer()
    {
        Selected_Character = "Adventurer";

        FloorManager.instance.OutloopRef.Select_Adventurer();
        SaveManager.Instance.ActiveCharacter = FloorManager.instance.Active_Character().Name;
        SaveManager.Instance.SaveData();
    }
    public void LookAt_Jester()
    {
        Selected_Character = "Jester";

        FloorManager.instance.OutloopRef.Select_Jester();
        SaveManager.Instance.ActiveCharacter = FloorManager.instance.Active_Character().Name;
        SaveManager.Instance.SaveData();


    }
    public void LookAt_Queen()
    {
        Selected_Character = "Queen";

        FloorManager.instance.OutloopRef.Select_Queen();
        SaveManager.Instance.ActiveCharacter = FloorManager.instance.Active_Character().Name;
        SaveManager.Instance.SaveData();

    }
    public void LookAt_GoldSeeker()
    {
        Selected_Character = "Gold Seeker";

        FloorManager.instance.OutloopRef.Select_GoldSeeker();
        SaveManager.Instance.ActiveCharacter = FloorManager.instance.Active_Character().Name;
        SaveManager.Instance.SaveData();
    }

    /// <summary>
    /// This changes only what the panel shows. The active character and the save stay as they were.
    /// </summary>
    public void LookAt_Tom()
    {
        Selected_Character = "Tom";
    }

    /// <summary>
    /// The maximum of 0..(Level*15+115) rises with level. At level 0 the bar spans 0 to 115.
    /// </summary>
    private void Update_Slider()
    {
        XP_Slider.maxValue = Level_Manager.GetComponent<FloorManager>().Active_Character().Level * 15 + 115;
        XP_Slider.minValue = 0;
        XP_Slider.value = Level_Manager.GetComponent<FloorManager>().Active_Character().XP;
    }



}
