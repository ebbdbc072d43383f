/*
 * Drives the tavern's out-of-run menus. Each Open_* method hides every other top-level menu and
 * shows one, and the shop methods also pick one of five shop tabs. Update refreshes the currency
 * values, the character portrait, the stat texts and the XP HUD every frame from the FloorManager
 * on LevelManager. Upgrades follow one path: Increase_Attack or Increase_Armor checks gold against
 * a cached price, spends it and raises the active character's level and stat. Update_Cost_Upgrade
 * then recomputes the prices, copies the levels into SaveManager's arrays and saves. Start hands
 * FloorManager a reference to this component before opening the tavern.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Cinemachine;

public class Out_Loop_Script : MonoBehaviour
{
    [Header("GameObjects")]
    public GameObject Menu_Tavern;
    public GameObject Menu_CreditCard;
    public GameObject Menu_Dungeon;
    public GameObject Menu_CharaSelection;
    public GameObject Menu_Leaderboard;
    public GameObject Menu_Clans;
    public GameObject Menu_Shop;

    [Header("Settings")]
    [Space(3)]
    public GameObject Settings_Button;
    public GameObject Bigger_Settings_Tab;
    public GameObject Parent_Canvas;
    GameObject New_Settings_Tab;

    [Header("Shop Menu")]
    [Space(3)]
    public GameObject Shop_Upgrade;
    public GameObject Shop_Character;
    public GameObject Shop_Skins;
    public GameObject Shop_Boosts;
    public GameObject Shop_Purchases;

    [Header("Credit Card Details")]
    [Space(3)]
    public GameObject CreditCard_Details_Ref;
    [HideInInspector] public List<string> CreditCard_Details = new List<string>();

    public GameObject Tavern_Button;
    public GameObject Player_HUD;
    public GameObject LevelManager;
    public Image Character_Img_Shop;
    public TextMeshProUGUI NameChara;
    public GameObject Loading;

    /// <summary>
    /// Cached upgrade costs, set only by Update_Price_Upgrades. The fields default to 0, so both
    /// prices read 0 until Update_Cost_Upgrade first runs, which this class does in Open_Shop and
    /// after each upgrade attempt.
    /// </summary>
    private float Price_Attack_Upgrade;
    private float Price_Armor_Upgrade;

    [HideInInspector]
    public float Ruby_Pub;
    public TextMeshProUGUI Text_Ruby;

    [HideInInspector]
    public float Gold_Pub;
    public TextMeshProUGUI Text_Gold;

    [HideInInspector]
    public bool CreditCard_Saved;

    [Header("Character Selection")]
    [Space(3)]
    public Character[] Character_Refs;
    /// <summary>
    /// Needs at least five entries, which Update_Chara_Stats_Shop fills as name, attack, armor,
    /// attack price and armor price.
    /// </summary>
    public TextMeshProUGUI[] Attack_Armor_Txt;

    void Start()
    {
        LevelManager.GetComponent<FloorManager>().OutloopRef = this;
        Open_Tavern();
    }

    // Update is called once per frame
    void Update()
    {
        // ShareGold_or_Ruby(true) is the gold figure and false is the ruby figure, going by where
        // each result is stored.
        Gold_Pub = LevelManager.GetComponent<FloorManager>().ShareGold_or_Ruby(true);
        Ruby_Pub = LevelManager.GetComponent<FloorManager>().ShareGold_or_Ruby(false);

        Character_Img_Shop.sprite = LevelManager.GetComponent<FloorManager>().Active_Character().Image;
        NameChara.text = LevelManager.GetComponent<FloorManager>().Active_Character().Name;

        // The tavern shortcut button is hidden on the tavern itself and on the credit-card screen,
        // whose back action goes to the shop instead (see Open_Tavern).
        if (Menu_Tavern.activeSelf || Menu_CreditCard.activeSelf) { Tavern_Button.SetActive(false); }
        else { Tavern_Button.SetActive(true); }

        // The player HUD, with its XP slider and level text, shows only on the shop,
        // character-selection and dungeon menus.
        if (Menu_Shop.activeSelf || Menu_CharaSelection.activeSelf || Menu_Dungeon.activeSelf) { Player_HUD.SetActive(true); }
        else { Player_HUD.SetActive(false); }

        // The stat texts are rewritten every frame, so changes made through FloorManager elsewhere
        // appear without an explicit Update_Chara_Stats_Shop call.
        Update_Chara_Stats_Shop(LevelManager.GetComponent<FloorManager>().Active_Character());

        Update_Hud();
    }

    public void Open_Tavern()
    {
        // From the credit-card screen this method acts as a back step to the shop's purchases tab,
        // not to the tavern.
        if (Menu_CreditCard.activeSelf)
        {
            Open_Shop_Purchase();
        }
        else
        {
            // Every Open_* method turns Settings_Button off before hiding the menus and on again
            // afterwards. When the button was active, this runs its components' OnDisable and
            // OnEnable each time.
            Settings_Button.SetActive(false);
            Menu_CreditCard.SetActive(false);
            Menu_Dungeon.SetActive(false);
            Menu_CharaSelection.SetActive(false);
            Menu_Leaderboard.SetActive(false);
            Menu_Clans.SetActive(false);
            Menu_Shop.SetActive(false);
            Settings_Button.SetActive(true);
            Menu_Tavern.SetActive(true);
        }
    }

    public void Open_Credit_Card()
    {
        Settings_Button.SetActive(false);
        Menu_Tavern.SetActive(false);
        Menu_Dungeon.SetActive(false);
        Menu_CharaSelection.SetActive(false);
        Menu_Leaderboard.SetActive(false);
        Menu_Clans.SetActive(false);
        Menu_Shop.SetActive(false);
        Menu_CreditCard.SetActive(true);
        Settings_Button.SetActive(true);
    }

    public void Open_Dungeon()
    {
        Settings_Button.SetActive(false);
        Menu_CreditCard.SetActive(false);
        Menu_Tavern.SetActive(false);
        Menu_CharaSelection.SetActive(false);
        Menu_Leaderboard.SetActive(false);
        Menu_Clans.SetActive(false);
        Menu_Shop.SetActive(false);

        // Unity runs a coroutine synchronously up to its first yield, so the dungeon menu and the
        // settings button are already shown when this call returns.
        StartCoroutine(WaitHide_Loading());
    }
       
    public void Open_CharaSelect()
    {
        Settings_Button.SetActive(false);
        Menu_CreditCard.SetActive(false);
        Menu_Tavern.SetActive(false);
        Menu_Dungeon.SetActive(false);
        Menu_Leaderboard.SetActive(false);
        Menu_Clans.SetActive(false);
        Menu_Shop.SetActive(false);
        Settings_Button.SetActive(true);
        Menu_CharaSelection.SetActive(true);

        // Picks the Character_Selection view that matches the active character by exact name. Any
        // name other than the first three, Queen included, falls through to LookAt_Queen.
        if (FloorManager.instance.Active_Character().Name == "Adventurer") { Menu_CharaSelection.GetComponent<Character_Selection>().LookAt_Adventurer(); }
        else if (FloorManager.instance.Active_Character().Name == "Jester") { Menu_CharaSelection.GetComponent<Character_Selection>().LookAt_Jester(); }
        else if (FloorManager.instance.Active_Character().Name == "Gold Seeker") { Menu_CharaSelection.GetComponent<Character_Selection>().LookAt_GoldSeeker(); }
        else { Menu_CharaSelection.GetComponent<Character_Selection>().LookAt_Queen(); }

        // Records the active character's name in SaveManager; this method does not call SaveData
        // itself.
        SaveManager.Instance.ActiveCharacter = FloorManager.instance.Active_Character().Name;
    }

    public void Open_Leaderboard()
    {
        Settings_Button.SetActive(false);
        Menu_CreditCard.SetActive(false);
        Menu_Tavern.SetActive(false);
        Menu_Dungeon.SetActive(false);
        Menu_CharaSelection.SetActive(false);
        Menu_Clans.SetActive(false);
        Menu_Shop.SetActive(false);
        Menu_Leaderboard.SetActive(true);
        Settings_Button.SetActive(true);
    }

    public void Open_Clans()
    {
        Settings_Button.SetActive(false);
        Menu_CreditCard.SetActive(false);
        Menu_Tavern.SetActive(false);
        Menu_Dungeon.SetActive(false);
        Menu_CharaSelection.SetActive(false);
        Menu_Leaderboard.SetActive(false);
        Menu_Shop.SetActive(false);
        Menu_Clans.SetActive(true);
        Settings_Button.SetActive(true);
    }

    public void Open_Shop()
    {
        Settings_Button.SetActive(false);
        Menu_CreditCard.SetActive(false);
        Menu_Tavern.SetActive(false);
        Menu_Dungeon.SetActive(false);
        Menu_CharaSelection.SetActive(false);
        Menu_Leaderboard.SetActive(false);
        Menu_Clans.SetActive(false);
        // Prices and saved levels are refreshed before the shop becomes visible, so its first
        // frame shows current costs.
        Update_Cost_Upgrade();
        Menu_Shop.SetActive(true);
        Settings_Button.SetActive(true);
        // Menu_Shop is active by now, so Open_Shop_Upgrade takes its first branch and the shop
        // always opens on the Upgrade tab.
        Open_Shop_Upgrade();
    }

    public void OpenSettings()
    {
        // Each call instantiates a fresh settings tab under Parent_Canvas. New_Settings_Tab keeps
        // only the latest one, and this method destroys no earlier instance.
        New_Settings_Tab = Instantiate(Bigger_Settings_Tab, Parent_Canvas.transform);
        New_Settings_Tab.GetComponent<Settings_Script>().Background_Img.SetActive(false);
        New_Settings_Tab.transform.SetParent(Parent_Canvas.transform);
        New_Settings_Tab.transform.localPosition = new Vector3(0, 0, 0);
        // Starting at zero scale lets Scale_Item grow the tab from nothing to full size over 0.3
        // seconds.
        New_Settings_Tab.transform.localScale = new Vector3(0, 0, 0);
        StartCoroutine(Scale_Item(New_Settings_Tab, new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0.3f, 1f, false));



    }

    public IEnumerator Scale_Item(GameObject Object, Vector3 a, Vector3 b, float time, float Speed, bool Backwards)
    {
        float i = 0.0f;
        // rate is progress per second. With time 0.3 and Speed 1 it is about 3.33, so i reaches 1
        // after roughly 0.3 s of frames; doubling Speed halves the duration.
        float rate = (1.0f / time) * Speed;

        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;

            // Vector3.Lerp clamps its factor to 0..1, so when i overshoots 1 on the last frame the
            // scale still lands exactly on the target. Backwards swaps the endpoints, shrinking
            // from b to a.
            if (Backwards) { Object.transform.localScale = Vector3.Lerp(b, a, i); }
            else { Object.transform.localScale = Vector3.Lerp(a, b, i); }

            // The first loop pass runs inside StartCoroutine, so this turns Background_Img of the
            // tab held in New_Settings_Tab back on within the same OpenSettings call that hid it.
            New_Settings_Tab.GetComponent<Settings_Script>().Background_Img.SetActive(true);

            yield return null;
        }
    }

    public void Open_Shop_Upgrade()
    {
        if(Menu_Shop.activeSelf)
        {
            Shop_Upgrade.SetActive(true);
            Shop_Character.SetActive(false);
            Shop_Skins.SetActive(false);
            Shop_Boosts.SetActive(false);
            Shop_Purchases.SetActive(false);
        }
        else
        {
            // Open_Shop already shows the Upgrade tab, and the flags below then leave the
            // requested tab as the only one active. Every Open_Shop_* method follows this same
            // pattern.
            Open_Shop();
            Shop_Upgrade.SetActive(true);
            Shop_Character.SetActive(false);
            Shop_Skins.SetActive(false);
            Shop_Boosts.SetActive(false);
            Shop_Purchases.SetActive(false);
        }
    }

    public void Open_Shop_Character()
    {
        if (Menu_Shop.activeSelf)
        {
            Shop_Character.SetActive(true);
            Shop_Upgrade.SetActive(false);
            Shop_Skins.SetActive(false);
            Shop_Boosts.SetActive(false);
            Shop_Purchases.SetActive(false);
        }
        else
        {
            Open_Shop();
            Shop_Character.SetActive(true);
            Shop_Upgrade.SetActive(false);
            Shop_Skins.SetActive(false);
            Shop_Boosts.SetActive(false);
            Shop_Purchases.SetActive(false);
        }
    }

    public void Open_Shop_Skins()
    {
        if (Menu_Shop.activeSelf)
        {
            Shop_Skins.SetActive(true);
            Shop_Upgrade.SetActive(false);
            Shop_Character.SetActive(false);
            Shop_Boosts.SetActive(false);
            Shop_Purchases.SetActive(false);
        }
        else
        {
            Open_Shop();
            Shop_Skins.SetActive(true);
            Shop_Upgrade.SetActive(false);
            Shop_Character.SetActive(false);
            Shop_Boosts.SetActive(false);
            Shop_Purchases.SetActive(false);
        }
    }

    public void Open_Shop_Boost()
    {
        if (Menu_Shop.activeSelf)
        {
            Shop_Boosts.SetActive(true);
            Shop_Upgrade.SetActive(false);
            Shop_Character.SetActive(false);
            Shop_Skins.SetActive(false);
            Shop_Purchases.SetActive(false);
        }
        else
        {
            Open_Shop();
            Shop_Boosts.SetActive(true);
            Shop_Upgrade.SetActive(false);
            Shop_Character.SetActive(false);
            Shop_Skins.SetActive(false);
            Shop_Purchases.SetActive(false);
        }
    }

    public void Open_Shop_Purchase()
    {
        if (Menu_Shop.activeSelf)
        {
            Shop_Purchases.SetActive(true);
            Shop_Upgrade.SetActive(false);
            Shop_Character.SetActive(false);
            Shop_Skins.SetActive(false);
            Shop_Boosts.SetActive(false);
        }
        else
        {
            Open_Shop();
            Shop_Purchases.SetActive(true);
            Shop_Upgrade.SetActive(false);
            Shop_Character.SetActive(false);
            Shop_Skins.SetActive(false);
            Shop_Boosts.SetActive(false);
        }
    }

    /// <summary>
    /// Formats an amount with a K, M, B, T or Q suffix for each factor of a thousand. Amounts up to
    /// 999 use plain ToString, and scaled values get two decimals below 10, one below 100 and none
    /// otherwise.
    /// </summary>
    public string Convert_Money_Text(float Amount)
    {
        string Converted_String = "";
        string Temp_String = "";

        if (Amount <= 999)
        {
            Converted_String = Amount.ToString();
        }
        else if (Amount > 999 && Amount <= 999999)
        {
            // Example: 1234 becomes 1.234 and prints with F2 as 1.23K; 45678 becomes 45.678 and
            // prints as 45.7K; 999999 becomes 999.999, which F0 rounds to 1000K.
            Amount /= 1000;

            if (Amount < 10) { Temp_String = Amount.ToString("F2"); }
            else if (Amount >= 10 && Amount < 100) { Temp_String = Amount.ToString("F1"); }
            else { Temp_String = Amount.ToString("F0"); }

            Converted_String = Temp_String + "K";
        }
        else if (Amount > 999999 && Amount <= 999999999)
        {
            Amount /= 1000000;

            if (Amount < 10) { Temp_String = Amount.ToString("F2"); }
            else if (Amount >= 10 && Amount < 100) { Temp_String = Amount.ToString("F1"); }
            else { Temp_String = Amount.ToString("F0"); }

            Converted_String = Temp_String + "M";
        }
        else if (Amount > 999999999 && Amount <= 999999999999)
        {
            Amount /= 1000000000;

            if (Amount < 10) { Temp_String = Amount.ToString("F2"); }
            else if (Amount >= 10 && Amount < 100) { Temp_String = Amount.ToString("F1"); }
            else { Temp_String = Amount.ToString("F0"); }

            Converted_String = Temp_String + "B";
        }
        else if (Amount > 999999999999 && Amount <= 999999999999999)
        {
            Amount /= 1000000000000;

            if (Amount < 10) { Temp_String = Amount.ToString("F2"); }
            else if (Amount >= 10 && Amount < 100) { Temp_String = Amount.ToString("F1"); }
            else { Temp_String = Amount.ToString("F0"); }

            Converted_String = Temp_String + "T";
        }
        else if (Amount > 999999999999999 && Amount <= 999999999999999999)
        {
            Amount /= 1000000000000000;

            if (Amount < 10) { Temp_String = Amount.ToString("F2"); }
            else if (Amount >= 10 && Amount < 100) { Temp_String = Amount.ToString("F1"); }
            else { Temp_String = Amount.ToString("F0"); }

            Converted_String = Temp_String + "Q";
        }

        // An amount beyond the last upper bound matches no branch, so Converted_String is returned
        // with its initial value.
        return Converted_String;
    }

    public void Select_Adventurer()
    {
        // Swaps the active character through FloorManager and redraws the stat texts at once. The
        // price texts keep the cached costs until Update_Cost_Upgrade runs again.
        LevelManager.GetComponent<FloorManager>().ChangeCharacter(Character_Refs[0]);
        Update_Chara_Stats_Shop(LevelManager.GetComponent<FloorManager>().Active_Character());
    }

    public void Select_GoldSeeker()
    {
        LevelManager.GetComponent<FloorManager>().ChangeCharacter(Character_Refs[1]);
        Update_Chara_Stats_Shop(LevelManager.GetComponent<FloorManager>().Active_Character());
    }

    public void Select_Queen()
    {
        LevelManager.GetComponent<FloorManager>().ChangeCharacter(Character_Refs[2]);
        Update_Chara_Stats_Shop(LevelManager.GetComponent<FloorManager>().Active_Character());
    }
    public void Select_Jester()
    {
        LevelManager.GetComponent<FloorManager>().ChangeCharacter(Character_Refs[3]);
        Update_Chara_Stats_Shop(LevelManager.GetComponent<FloorManager>().Active_Character());
    }

    public void Update_Chara_Stats_Shop(Character The_Chara)
    {
        Attack_Armor_Txt[0].text = The_Chara.Name;
        Attack_Armor_Txt[1].text = The_Chara.Attack.ToString();
        Attack_Armor_Txt[2].text = The_Chara.Armor.ToString();
        Attack_Armor_Txt[3].text = Price_Attack_Upgrade.ToString();
        Attack_Armor_Txt[4].text = Price_Armor_Upgrade.ToString();
    }

    public void Increase_Attack()
    {
        // Gold is spent only when the balance is at least the cached price, an equal balance
        // included. For example, if Share_OutLoop_Gold returns 100 and the price is 68,
        // Update_OutLoop_Gold receives 32.
        if(LevelManager.GetComponent<FloorManager>().ShareGold_or_Ruby(true) >= Price_Attack_Upgrade)
        {
            LevelManager.GetComponent<FloorManager>().Update_OutLoop_Gold(LevelManager.GetComponent<FloorManager>().Share_OutLoop_Gold() - Price_Attack_Upgrade);
            LevelManager.GetComponent<FloorManager>().Active_Character().AttackLvl++;
            // Each attack level adds 2 attack, while Increase_Armor adds 1 armor per level. The
            // save here happens before the price refresh below.
            LevelManager.GetComponent<FloorManager>().Active_Character().Attack += 2;

            FloorManager.instance.DefaultSave();
        }

        // Runs whether or not the purchase went through, so every press recomputes prices, copies
        // levels and calls SaveData.
        Update_Cost_Upgrade();
    }

    public void Increase_Armor()
    {
        if (LevelManager.GetComponent<FloorManager>().ShareGold_or_Ruby(true) >= Price_Armor_Upgrade)
        {
            LevelManager.GetComponent<FloorManager>().Update_OutLoop_Gold(LevelManager.GetComponent<FloorManager>().Share_OutLoop_Gold() - Price_Armor_Upgrade);
            LevelManager.GetComponent<FloorManager>().Active_Character().ArmorLvl++;
            LevelManager.GetComponent<FloorManager>().Active_Character().Armor++;

            FloorManager.instance.DefaultSave();
        }       

        Update_Cost_Upgrade();
    }

    public void Update_Cost_Upgrade()
    {
        // Prices are computed first so they reflect any level just raised. The name chains below
        // copy levels into slot 0 Adventurer, 1 Gold Seeker, 2 Queen or 3 Jester; any other name
        // leaves both arrays untouched.
        Update_Price_Upgrades();

        //Armor
        if (FloorManager.instance.Active_Character().Name == "Adventurer") { SaveManager.Instance.CharacterDefLevel[0] = FloorManager.instance.Active_Character().ArmorLvl; }
        else if (FloorManager.instance.Active_Character().Name == "Gold Seeker") { SaveManager.Instance.CharacterDefLevel[1] = FloorManager.instance.Active_Character().ArmorLvl; }
        else if (FloorManager.instance.Active_Character().Name == "Queen") { SaveManager.Instance.CharacterDefLevel[2] = FloorManager.instance.Active_Character().ArmorLvl; }
        else if (FloorManager.instance.Active_Character().Name == "Jester") { SaveManager.Instance.CharacterDefLevel[3] = FloorManager.instance.Active_Character().ArmorLvl; }

        //Attack
        if (FloorManager.instance.Active_Character().Name == "Adventurer") { SaveManager.Instance.CharacterAtkLevel[0] = FloorManager.instance.Active_Character().AttackLvl; }
        else if (FloorManager.instance.Active_Character().Name == "Gold Seeker") { SaveManager.Instance.CharacterAtkLevel[1] = FloorManager.instance.Active_Character().AttackLvl; }
        else if (FloorManager.instance.Active_Character().Name == "Queen") { SaveManager.Instance.CharacterAtkLevel[2] = FloorManager.instance.Active_Character().AttackLvl; }
        else if (FloorManager.instance.Active_Character().Name == "Jester") { SaveManager.Instance.CharacterAtkLevel[3] = FloorManager.instance.Active_Character().AttackLvl; }

        // Saves on every call, including calls where no array slot changed.
        SaveManager.Instance.SaveData();
    }

    void Update_Hud()
    {
        // Relies on the HUD's child order: child 0 must hold the Slider and child 4 the level
        // text, and reordering these children breaks the lookup.
        Slider HUD_Slider = Player_HUD.transform.GetChild(0).GetComponent<Slider>();
        TextMeshProUGUI HUD_Lvl = Player_HUD.transform.GetChild(4).GetComponent<TextMeshProUGUI>();

        HUD_Slider.value = LevelManager.GetComponent<FloorManager>().Active_Character().XP;
        // The bar's maximum is Level * 15 + 115; for example, level 3 gives 160.
        HUD_Slider.maxValue = (LevelManager.GetComponent<FloorManager>().Active_Character().Level * 15) + 115;
        HUD_Slider.minValue = 0;

        HUD_Lvl.text = LevelManager.GetComponent<FloorManager>().Active_Character().Level.ToString();
    }

    IEnumerator WaitHide_Loading()
    {
        Menu_Dungeon.SetActive(true);
        this.Settings_Button.SetActive(true);

        // Spawns 50 more map entries only when the unlocked count is a multiple of 50 and the map
        // content has exactly that many children. For example, 100 unlocked with 100 children
        // spawns 50, while 100 unlocked with 150 children spawns none.
        if(FloorManager.instance.ShareCurrentDungeon_Unlocked() % 50 == 0
            && Menu_Dungeon.transform.GetChild(2).GetChild(0).GetChild(0).childCount == FloorManager.instance.ShareCurrentDungeon_Unlocked())
        {
            // SpawnXAmountInGame is itself a coroutine, so only its work before its first yield is
            // done when the next line runs.
            StartCoroutine(Menu_Dungeon.transform.GetChild(0).GetComponent<MapController>().SpawnXAmountInGame(50));
        }

        // Keeps the content's current x and sets its y to the position FloorManager returns.
        Menu_Dungeon.transform.GetChild(2).GetChild(0).GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2((Menu_Dungeon.transform.GetChild(2).GetChild(0).GetChild(0).GetComponent<RectTransform>().anchoredPosition.x), FloorManager.instance.SharePosition_DungeonMap());

        this.LevelManager.GetComponent<FloorManager>().UpdateDungeonStuff();
        yield return null;
    }

    void Update_Price_Upgrades()
    {
        // Costs grow linearly: attack is 18 per level plus 32 and armor is 20 per level plus 32.
        // At level 2 they are 68 and 72, and at level 0 both are 32.
        Price_Attack_Upgrade = (FloorManager.instance.Active_Character().AttackLvl * 18) + 32;
        Price_Armor_Upgrade = (FloorManager.instance.Active_Character().ArmorLvl * 20) + 32;
    }
}
