/*
 * Holds the game-wide run and save state for a Unity dungeon game and moves play between the shop,
 * dungeon floors, artifact selection, boss and victory scenes. Most data lives in static fields so
 * it outlasts scene loads, while instance fields hold UI references for the current scene. Start
 * loads progress from SaveManager (and in the EloShop scene resets run state), Update redraws HUD
 * text and expires timed boosts each frame, and DefaultSave writes the state back. Items and
 * artifacts are kept as flat string lists of count/name pairs. Adding an artifact applies its
 * lasting effect through OnAdditionArtifacts, Start_Artifact_Open replays per-floor effects, and
 * removal or a full reset undoes them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Audio;

public class FloorManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at whichever FloorManager woke last; the static fields below
    /// belong to the type and keep their values across scene loads, while instance fields are wired
    /// per scene object.
    /// </summary>
    public static FloorManager instance = null;
    public GameObject Canvas_Ref;
    public Animator Close_Floor;
    public GameObject Insufficient_Funds_Prefab;
    public Out_Loop_Script OutloopRef;
    public MapController MapConRef;
    public TextMeshProUGUI GoldAmount;
    /// <summary>
    /// Floor number within the current dungeon; Open_Dungeon sets it to 1 and Update shows it as
    /// "floor / total", with the total from DetermineFloor.
    /// </summary>
    public static int CurrentFloor = 0;
    public TextMeshProUGUI FloorText;
    public AudioMixer mixer;
    public Initialize_Boss BossRef;
    // NATIVE VARIABLES
    public bool FirstGame = true;
    /// <summary>
    /// Linear slider values read from the save in Start and written back by DefaultSave; Start
    /// turns the saved values into decibels for the mixer.
    /// </summary>
    public float sliderMusicCurrentValue = 0.5f;
    public float sliderVFXCurrentValue = 0.5f;
    public static bool InTutorial = false;
    /// <summary>
    /// Equals DateTime.MinValue and serves as the "no end time set" marker for the three boost
    /// timers: the Update_*_Boost methods test for it, and CheckBoosts and Reset_Boosts write it
    /// back.
    /// </summary>
    private DateTime DefaultTime = new DateTime(0001, 1, 1, 0, 0, 0);
    // SHOP VARIABLES
    public static int Tom_Pieces = 0;
    /// <summary>
    /// These initial values are replaced by Load_Boosts during Start, before the first Update reads
    /// them.
    /// </summary>
    public static bool XP_Boost_Active = false, Gold_Boost_Active = false, Luck_Boost_Active = true;
    /// <summary>
    /// Local-time moments at which each boost ends; CheckBoosts compares them with the current
    /// local time.
    /// </summary>
    public static DateTime XP_Boost_timeleft, Gold_Boost_timeleft, Luck_Boost_timeleft;
    [HideInInspector]
    public static int Amount_of_Life_stones = 0; // FOR SHOP AND OUTLOOP
    /// <summary>
    /// Positions 1 to 4 hold the unlock flags for Gold Seeker, Queen, Jester and Tom, as set by
    /// Unlock_Character and saved by DefaultSave. Start reads positions 0 to 4 by index, so the
    /// list needs five elements first; the 5 given to the constructor sets capacity, not Count.
    /// </summary>
    public List<bool> Unlocked_Character = new List<bool>(5);
    public GameObject Inventory_Visual;
    [HideInInspector]
    public TouchTiles TouchTiles_Ref;
    // OUT LOOP MAIN VARIABLES
    public static int Gold = 0;
    /// <summary>
    /// Persistent gold shown in the shop; EndofDungeon adds the run's Gold to it after a victory,
    /// and Update_Gold_or_Ruby stores it truncated to a whole number.
    /// </summary>
    public static float Outloop_Gold = 0;
    public TextMeshProUGUI Gold_outloop;
    /// <summary>
    /// Persistent ruby total; after a victory EndofDungeon adds IngameRuby, the rubies gathered
    /// during the run, to it.
    /// </summary>
    public static float Ruby = 1;
    public static int IngameRuby = 0;
    public TextMeshProUGUI Ruby_Textbox;
    /// <summary>
    /// Awake adds four empty strings so Save_CreditDetails and DontSave_CreditDetails can assign to
    /// it by the input fields' positions.
    /// </summary>
    public static List<string> CreditCard_Details_Saved = new List<string>();
    public static bool CreditCard_Bool_Saved = false;
    [HideInInspector]
    public TMP_InputField[] Inputfield_TMP_Ref;
    [HideInInspector]
    public GameObject Toggle_Ref;
    [HideInInspector]
    public bool In_Shop;
    /// <summary>
    /// The character being played; artifacts, items and level-ups change stats on this object, and
    /// in the shop scene Start points it at one of the Characters_Ref characters.
    /// </summary>
    public static Character Active_Character_Static;
    [HideInInspector]
    public static string Active_Character_String; // FOR SHOP
    // ARTIFACT VARIABLES
    public static List<string> Artifacts_Inventory = new List<string>(); // Inventory of all artifacts in int saved [Amount][name]
    public GameObject Character_Selection_Tab;
    // PLAYER STATS VARIABLES
    public GameObject DeathPrefab, PlayerStats;
    [Space(3)]
    [Header("Player_Stats")]
    public TextMeshProUGUI Level;
    public Slider Player_HP_Slider, Player_Hp_SliderJuice, XP_slider;
    public Image GoldBoost_Img, XPBoost_Img, LuckBoost_Img;

    public Button Character_Icon;
    /// <summary>
    /// Max health added through Update_MaxHealth with Lvl true; Reset_MaxHP_Att_Def(true) subtracts
    /// it at the end of a floor, while Bonus_Health holds the part that lasts the whole run.
    /// </summary>
    private int BonusLvl_Health = 0;
    [HideInInspector]
    public int Increased_Attack_Floor = 0;
    [HideInInspector]
    public int Increased_Defence_Floor = 0;
    // FLOOR/Bonus VARIABLES
    [HideInInspector]
    public bool Protection_Charm = false;
    [HideInInspector]
    public bool Shield_of_Xaaj = false;
    [HideInInspector]
    public int Ircels_Will_amount = 0;
    [Space(3)]
    private GameObject player;
    [Header("Items_VFX")]
    public AudioClip ItemSound;
    public ParticleSystem HealParticle, BerzerkParticle, CupcakeParticle, ClearSightParticle, InvisibleParticle;
    AudioSource Audio;
    /// <summary>
    /// Keeps Update from calling Unlock_Character("Tom"), which writes the save, on every frame
    /// once Tom_Pieces reaches one; Start clears it.
    /// </summary>
    bool DoOnce = false;
    // DUNGEON GENERATION
    public static int PlayerDeathCount;
    public TextMeshProUGUI Dungeon_Name_TMPro;
    // Save information for Dungeon Unlock !!!
    public static int CurrentDungeon = 0;
    public static string Dungeon_Name_string;
    /// <summary>
    /// Highest dungeon index the player may enter; Start in the shop reloads it from the save, and
    /// EndofDungeon raises it by one when the dungeon just won is that index.
    /// </summary>
    public static int CurrentDungeon_Unlocked = 49;
    /// <summary>
    /// Scroll position of the dungeon map, loaded in Start and written to the save by DefaultSave.
    /// </summary>
    public static float Position_DungeonMap = 0f;
    public GameObject OpenDungeon;

    public GameObject FadeToBlack;
    public GameObject Tutorial_Prefab;
    [HideInInspector]
    public bool Alive = true;
    [HideInInspector]
    public int Revives = 1;
    [HideInInspector]
    public List<GameObject> AllDungeons = new List<GameObject>();

    // ARTIFACTS VARIABLES
    public static int Bonus_Health = 0;
    /// <summary>
    /// Fractional multipliers here start at 1; OnAdditionArtifacts changes them per artifact copy,
    /// Deactivate_Artifacts steps them back by the same amount, and Deactivate_Artifacts_All puts
    /// them back to 1.
    /// </summary>
    public static float Consumable_Boosts = 1;
    public static float Abilities_Boost = 1;
    public static float Healing_Boost = 1;
    /// <summary>
    /// Each coin lets PlayerDeath restore the character to half max health instead of showing the
    /// death screen, using up one coin.
    /// </summary>
    public static int Usbolos_Coins = 0;
    public static int Increased_Attack = 0;
    public static int Increased_Defence = 0;
    public static int BrokenBats = 1;
    public static float GoldCard_Boost = 1;
    public static bool Midas_Curse_Active = false;
    public static int DodgeProbability = 0;
    public static int Buy_Boost = 0;
    public static bool DoubleStarter = false;
    public static float Killing_Gold = 1;
    public static float Killing_XP = 1;
    public static bool Decree_Execute = false;
    public static int Flee_Active = 0;
    public static int Misere_Gold = 0;
    /// <summary>
    /// Update recomputes this each frame in dungeon scenes as 80 per Misere_Gold stack, so other
    /// writes are overwritten on the next frame.
    /// </summary>
    public static int BonusAttackGold = 0;
    public static float Bloody_AxeHealing = 0;
    public static int Knights_Ready = 0;
    public static int DoubleAttack_Chance = 0;
    public static bool Ircel_Grace = false;
    public static bool Ircels_Will = false; // Equal to Ircels_will_amount = 3;
    [HideInInspector]
    public static bool Pocket_Shop_Active = false;
    /// <summary>
    /// Counter raised by the invisibility item by 5 × (Consumable_Boosts + Abilities_Boost), which
    /// is 10 with both at 1; EndofDungeon clears it after a victory.
    /// </summary>
    public static int Invisible = 0;
    // Inventory
    public static List<string> Inventory = new List<string>(); // Inventory of all items carried in int and string [Amount][name]
    /// <summary>
    /// Master list used to turn stored artifact names or codes back into Artifact objects;
    /// Update_ArtifactList replaces it wholesale.
    /// </summary>
    public static List<Artifact> CompleteArtifactList = new List<Artifact>();
    // SHARE FUNCTIONS
    // Tom's Pieces
    public int Share_Tom_Pieces()
    {
        return Tom_Pieces;
    }
    public void Update_Tom_Pieces(int NewValue)
    {
        Tom_Pieces = NewValue; // Update Value

    }
    // Boosts

    public bool ShareXP_Boost()
    {
        return XP_Boost_Active;
    }
    /// <summary>
    /// If the timer holds the DefaultTime marker, the boost ends NewValue days from now in local
    /// time; otherwise the days are added to the current end, so buying 3 days while 2 remain
    /// leaves 5.
    /// </summary>
    public void Update_XP_Boost(bool active, int NewValue) // NEW CHANGE ADD TIME FOR EVERY PURCHASE OF BOOSTS
    {
        XP_Boost_Active = active;
        if (DateTime.Compare(DefaultTime, XP_Boost_timeleft) == 0)
        {
            DateTime dt = DateTime.UtcNow;
            dt = dt.ToLocalTime();
            XP_Boost_timeleft = dt.AddDays(NewValue);
        }
        else
        {
            XP_Boost_timeleft = XP_Boost_timeleft.AddDays(NewValue);
        }
    }
    public bool ShareGold_Boost()
    {
        return Gold_Boost_Active;
    }
    /// <summary>
    /// Same timing rule as Update_XP_Boost, applied to the gold boost's timer.
    /// </summary>
    public void Update_Gold_Boost(bool active, int NewValue) // ADD ADDITIONAL TIME
    {
        Gold_Boost_Active = active;
        if (DateTime.Compare(DefaultTime, Gold_Boost_timeleft) == 0)
        {
            DateTime dt = DateTime.UtcNow;
            dt = dt.ToLocalTime();
            Gold_Boost_timeleft = dt.AddDays(NewValue);
        }
        else
        {
            Gold_Boost_timeleft = Gold_Boost_timeleft.AddDays(NewValue);
        }
    }
    public bool ShareLuck_Boost()
    {
        return Luck_Boost_Active;
    }
    /// <summary>
    /// Same timing rule as Update_XP_Boost, applied to the luck boost's timer.
    /// </summary>
    public void Update_Luck_Boost(bool active, int NewValue) // ADD ADDITIONAL TIME
    {
        Luck_Boost_Active = active;
        if (DateTime.Compare(DefaultTime, Luck_Boost_timeleft) == 0)
        {
            DateTime dt = DateTime.UtcNow;
            dt = dt.ToLocalTime();
            Luck_Boost_timeleft = dt.AddDays(NewValue);
        }
        else
        {
            Luck_Boost_timeleft = Luck_Boost_timeleft.AddDays(NewValue);
        }
    }
    // OutRun Gold -> Out Loop
    public void Update_OutLoop_Gold(float NewValue)
    {
        Outloop_Gold = NewValue;
    }
    public float Share_OutLoop_Gold()
    {
        return Outloop_Gold;
    }
    // Rubys
    public float Share_Ruby()
    {
        return Ruby;
    }

    // NEW CHANGE IN-GAME RUBY
    public void Update_InGameRuby(int NewValue)
    {
        IngameRuby = NewValue;
    }
    public int Share_InGameRuby()
    {
        return IngameRuby;
    }
    // BrokenBats Artf
    public int Share_BrokenBats()
    {
        return BrokenBats;
    }
    // GoldCard Artf
    public float Share_GoldCard_Boost()
    {
        return GoldCard_Boost;
    }
    // MidasCurse Artf
    public bool Share_Midas_Curse_Active()
    {
        return Midas_Curse_Active;
    }
    // Dodge Artf
    public int Share_Dodge_Probability()
    {
        return DodgeProbability;
    }
    // BuyBoost Artf
    public int ShareBuyBoost()
    {
        return Buy_Boost;
    }
    // DoubleStarter Artf
    public bool Share_DoubleStarter()
    {
        return DoubleStarter;
    }
    // KillingGold Artf
    public float Share_Killing_Gold()
    {
        return Killing_Gold;
    }
    // KillingXP
    public float Share_Killing_XP()
    {
        return Killing_XP;
    }
    // Decree to Execute
    public bool Share_Decree_Execute()
    {
        return Decree_Execute;
    }
    // Flee ACTIVE
    public int Share_Flee_Active()
    {
        return Flee_Active;
    }
    // Misere Gold
    public int Share_Misere_Gold()
    {
        return Misere_Gold;
    }
    // Bonus Attack Gold
    public int Share_BonusAttackGold()
    {
        return BonusAttackGold;
    }
    // Bloody AxeLifesteal
    public float Share_Bloody_AxeHealing()
    {
        return Bloody_AxeHealing;
    }
    // Knights_Ready ACTIVE
    public int Share_Knights_Ready()
    {
        return Knights_Ready;
    }
    // ADD knights_Order to Active artifacts
    public void Add_To_KnightOrder()
    {
        // Adds one copy of each artifact whose Code is "Q-005" through Add_Artifact_To_Inventory,
        // so its count rises and OnAdditionArtifacts raises max health by 7 per copy.
        foreach (var item in CompleteArtifactList)
        {
            if (item.Code == "Q-005")
            {
                Add_Artifact_To_Inventory(item);
            }
        }
    }
    // Double_Attack ACTIVE
    public int Share_DoubleAttack_Chance()
    {
        return DoubleAttack_Chance;
    }
    // Ircel Grace ACTIVE
    public bool ShareIrcel_Grace()
    {
        return Ircel_Grace;
    }
    // Ircels Will ACTIVE
    public bool ShareIrcels_Will()
    {
        return Ircels_Will;
    }
    // Pocket Active
    public bool SharePocketShop_Active()
    {
        return Pocket_Shop_Active;
    }
    /// <summary>
    /// Runs before Start and before the first Update. It publishes instance, seeds the four credit
    /// detail entries, draws the in-dungeon HUD from the character carried over in the static field
    /// (skipped in the shop and victory scenes), and in the artifact selection scene makes the fade
    /// overlay fully opaque white so the scene opens covered until OpenAnim plays.
    /// </summary>
    private void Awake()
    {
        instance = this;
        CreditCard_Details_Saved.Add("");
        CreditCard_Details_Saved.Add("");
        CreditCard_Details_Saved.Add("");
        CreditCard_Details_Saved.Add("");
        if (SceneManager.GetActiveScene().name != "EloShop" && SceneManager.GetActiveScene().name != "Victory Scene")
        {
            Update_HUD(Active_Character(), false);
        }
        if (SceneManager.GetActiveScene().name == "Artifact_Selection_Scene")
        {
            FadeToBlack.GetComponent<Image>().color = new Color(1, 1, 1,1);
        }
    }
    /// <summary>
    /// For each stored name that matches an artifact in CompleteArtifactList, reads the count just
    /// before it and calls OnStartArtifacts that many times: a count of "3" gives three calls, a
    /// count of "1" one call.
    /// </summary>
    public void Start_Artifact_Open()
    {
        if (Artifacts_Inventory.Count > 0)
        {

            for (int i = 0; i < Artifacts_Inventory.Count; i++)
            {
                foreach (var item in CompleteArtifactList)
                {
                    if (item.Name == Artifacts_Inventory[i])
                    {
                        if (int.Parse(Artifacts_Inventory[i - 1]) > 1)
                        {
                            for (int j = int.Parse(Artifacts_Inventory[i - 1]); j > 0; j--)
                            {
                                OnStartArtifacts(item);
                            }
                        }
                        else
                        {
                            OnStartArtifacts(item);
                        }

                    }
                }
            }
        }
    }
    // New Changes
    public int ShareDeathCount()
    {
        return PlayerDeathCount;
    }
    public void UpdateDeathCount(int NewValue)
    {
        PlayerDeathCount = NewValue;
    }
    /// <summary>
    /// Order matters here. On a first launch InitializeDefaultSave writes the starting save, which
    /// stores FirstGame as false, so reloading the flag returns false and the tutorial opens once.
    /// Boosts, map position and, in the shop, currencies and all four characters' stats are then
    /// read, and DefaultSave near the end writes the merged state back.
    /// </summary>
    void Start()
    {
        FirstGame = SaveManager.Instance.LoadFirstGame(FirstGame);
        if (FirstGame)
        {
            InitializeDefaultSave();
            FirstGame = SaveManager.Instance.LoadFirstGame(FirstGame);
            StartTutorial();

        }
        Audio = this.GetComponent<AudioSource>();
        // Found by tag once per scene; Activate_Item uses its position to place item effects.
        player = GameObject.FindGameObjectWithTag("Player");
        Verify_if_in_Shop();
        DoOnce = false;
        // Boosts
        Load_Boosts();
        // Dungeon Position
        Position_DungeonMap = SaveManager.Instance.LoadPositionMap(1f);
        // Each scene start sets the death count back to 1.
        PlayerDeathCount = 1;
        // Out-Loop
        if (SceneManager.GetActiveScene().name == "EloShop")
        {
            // In the shop scene the persistent totals and Tom's pieces come from the save,
            // replacing whatever the statics held from the run.
            Outloop_Gold = SaveManager.Instance.LoadData(Outloop_Gold, "Gold");
            Ruby = SaveManager.Instance.LoadData(Ruby, "Ruby");
            Tom_Pieces = SaveManager.Instance.LoadShards(0);
            // A fresh Character gives Active_Character() an object to read stats from in the loads
            // below, before the saved active name is applied.
            Active_Character_Static = new Character();

            // New Changes
            // Adventurer is Unlocked as Default character, else, can change Active character from character selection
            // override with LOAD
            if (SaveManager.Instance.ActiveChara("") == "")
            {
                // With no active character name in the save, the Adventurer gets starting stats
                // and becomes active.
                CreateDefault_Adventurer();
                Active_Character_Static = this.gameObject.GetComponent<Characters_Ref>().Adventurer; // default
            }

            // WITH SAVING
            this.gameObject.GetComponent<Characters_Ref>().Adventurer.Attack = SaveManager.Instance.LoadAtk(0, Active_Character().Attack);
            this.gameObject.GetComponent<Characters_Ref>().Adventurer.Armor = SaveManager.Instance.LoadDef(0, Active_Character().Armor);
            this.gameObject.GetComponent<Characters_Ref>().Adventurer.AttackLvl = SaveManager.Instance.LoadAtkLvl(0, Active_Character().AttackLvl);
            this.gameObject.GetComponent<Characters_Ref>().Adventurer.ArmorLvl = SaveManager.Instance.LoadDefLvl(0, Active_Character().ArmorLvl);
            this.gameObject.GetComponent<Characters_Ref>().Adventurer.Level = SaveManager.Instance.LoadCharaLvl(0, Active_Character().Level);
            this.gameObject.GetComponent<Characters_Ref>().Adventurer.XP = SaveManager.Instance.LoadXp(0, Active_Character().XP);
            this.gameObject.GetComponent<Characters_Ref>().Adventurer.Max_Health = SaveManager.Instance.LoadMaxHp(0, Active_Character().Max_Health);

            this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.Attack = SaveManager.Instance.LoadAtk(1, Active_Character().Attack);
            this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.Armor = SaveManager.Instance.LoadDef(1, Active_Character().Armor);
            this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.AttackLvl = SaveManager.Instance.LoadAtkLvl(1, Active_Character().AttackLvl);
            this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.ArmorLvl = SaveManager.Instance.LoadDefLvl(1, Active_Character().ArmorLvl);
            this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.Level = SaveManager.Instance.LoadCharaLvl(1, Active_Character().Level);
            this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.XP = SaveManager.Instance.LoadXp(1, Active_Character().XP);
            this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.Max_Health = SaveManager.Instance.LoadMaxHp(1, Active_Character().Max_Health);

            this.gameObject.GetComponent<Characters_Ref>().TheQueen.Attack = SaveManager.Instance.LoadAtk(2, Active_Character().Attack);
            this.gameObject.GetComponent<Characters_Ref>().TheQueen.Armor = SaveManager.Instance.LoadDef(2, Active_Character().Armor);
            this.gameObject.GetComponent<Characters_Ref>().TheQueen.AttackLvl = SaveManager.Instance.LoadAtkLvl(2, Active_Character().AttackLvl);
            this.gameObject.GetComponent<Characters_Ref>().TheQueen.ArmorLvl = SaveManager.Instance.LoadDefLvl(2, Active_Character().ArmorLvl);
            this.gameObject.GetComponent<Characters_Ref>().TheQueen.Level = SaveManager.Instance.LoadCharaLvl(2, Active_Character().Level);
            this.gameObject.GetComponent<Characters_Ref>().TheQueen.XP = SaveManager.Instance.LoadXp(2, Active_Character().XP);
            this.gameObject.GetComponent<Characters_Ref>().TheQueen.Max_Health = SaveManager.Instance.LoadMaxHp(2, Active_Character().Max_Health);

            this.gameObject.GetComponent<Characters_Ref>().Jester.Attack = SaveManager.Instance.LoadAtk(3, Active_Character().Attack);
            this.gameObject.GetComponent<Characters_Ref>().Jester.Armor = SaveManager.Instance.LoadDef(3, Active_Character().Armor);
            this.gameObject.GetComponent<Characters_Ref>().Jester.AttackLvl = SaveManager.Instance.LoadAtkLvl(3, Active_Character().AttackLvl);
            this.gameObject.GetComponent<Characters_Ref>().Jester.ArmorLvl = SaveManager.Instance.LoadDefLvl(3, Active_Character().ArmorLvl);
            this.gameObject.GetComponent<Characters_Ref>().Jester.Level = SaveManager.Instance.LoadCharaLvl(3, Active_Character().Level);
            this.gameObject.GetComponent<Characters_Ref>().Jester.XP = SaveManager.Instance.LoadXp(3, Active_Character().XP);
            this.gameObject.GetComponent<Characters_Ref>().Jester.Max_Health = SaveManager.Instance.LoadMaxHp(3, Active_Character().Max_Health);
            CurrentDungeon_Unlocked = SaveManager.Instance.LoadDungeon(CurrentDungeon_Unlocked);
            if (SaveManager.Instance.ActiveChara("") != "") // else the default Adventurer above stays
            {
                Active_Character_Static.Name = SaveManager.Instance.ActiveChara("");
            }
            // Verifying ActiveChara values
            if (Active_Character().Name == "Adventurer")
            {
                // A saved attack level of 0 takes the default path and writes the starting values
                // into that character's Characters_Ref object; any other value makes the loaded
                // object the active character.
                if (SaveManager.Instance.CharacterAtkLevel[0] == 0)
                {
                    CreateDefault_Adventurer();
                }
                else
                {
                    Active_Character_Static = this.gameObject.GetComponent<Characters_Ref>().Adventurer;

                }
            }
            else if (Active_Character().Name == "Gold Seeker")
            {
                if (SaveManager.Instance.CharacterAtkLevel[1] == 0)
                {
                    CreateDefault_GoldSeeker();
                }
                else
                {
                    Active_Character_Static = this.gameObject.GetComponent<Characters_Ref>().GoldSeeker;

                }
            }
            else if (Active_Character().Name == "Queen")
            {
                if (SaveManager.Instance.CharacterAtkLevel[2] == 0)
                {
                    CreateDefault_Queen();
                }
                else
                {
                    Active_Character_Static = this.gameObject.GetComponent<Characters_Ref>().TheQueen;
                }
            }
            else if (Active_Character().Name == "Jester")
            {
                if (SaveManager.Instance.CharacterAtkLevel[3] == 0)
                {
                    CreateDefault_Jester();
                }
                else
                {
                    Active_Character_Static = this.gameObject.GetComponent<Characters_Ref>().Jester;
                }
            }
            // Returning to the shop ends the run: the character is fully healed, artifacts and
            // their effects are cleared, items other than bonfires are dropped, and run rubies and
            // gold go to 0. Update_InLoopGold(0) sets Gold to 0 because 0 is not above a
            // non-negative Gold, so the gold boost branch is skipped.
            Active_Character().Health = Active_Character().Max_Health;
            RemoveAllArtifacts();
            RemoveItemsLeft();
            Update_InGameRuby(0);
            Update_InLoopGold(0);
        }
        else if (SceneManager.GetActiveScene().name == "Artifact_Selection_Scene" || SceneManager.GetActiveScene().name == "Basic_Scene" && FadeToBlack.activeSelf == true)
        {
            // Since && binds tighter than ||, the open animation runs in the artifact selection
            // scene, or in Basic_Scene only when the fade overlay is active.
            StartCoroutine(OpenAnim());
        }
        // Unlocked character

        for (int i = 0; i < 5; i++)
        {
            // Reads five unlock flags by position, 0 through 4, one per character.
            Unlocked_Character[i] = SaveManager.Instance.LoadCharacter(Unlocked_Character[i], i);
        }
        // Options
        sliderMusicCurrentValue = SaveManager.Instance.LoadSliderMusic(sliderMusicCurrentValue);
        sliderVFXCurrentValue = SaveManager.Instance.LoadSliderVFX(sliderVFXCurrentValue);
        // Life stone count comes from the save on every scene start and goes back out through
        // DefaultSave.
        Amount_of_Life_stones = SaveManager.Instance.LoadLifeStones(0);
        // Saving
        DefaultSave();



        // Music & SFX
        mixer.SetFloat("MusicVolume", Mathf.Log10(SaveManager.Instance.LoadSliderMusic(sliderMusicCurrentValue)) * 20);
        mixer.SetFloat("SFXVolume", Mathf.Log10(SaveManager.Instance.LoadSliderVFX(sliderMusicCurrentValue)) * 20);
    }
    /// <summary>
    /// Holds the animator's OpenAnimation flag for two seconds, then lowers it and stops the
    /// overlay from catching clicks; in Basic_Scene the overlay is also switched off.
    /// </summary>
    public IEnumerator OpenAnim()
    {
        FadeToBlack.GetComponent<Animator>().SetBool("OpenAnimation", true);
        yield return new WaitForSeconds(2f);
        FadeToBlack.GetComponent<Animator>().SetBool("OpenAnimation", false);
        FadeToBlack.GetComponent<Image>().raycastTarget = false;
        if (SceneManager.GetActiveScene().name == "Basic_Scene")
        {
            FadeToBlack.SetActive(false);
        }
    }
    /// <summary>
    /// Redraws currency, floor, level and HUD text each frame. The shop branch shows persistent
    /// gold and rubies; the other branch, skipped in the victory scene, shows run gold and floor
    /// progress.
    /// </summary>
    void Update()
    {
        if (SceneManager.GetActiveScene().name == "EloShop")
        {
            Gold_outloop.text = (Convert_Money_Text(Outloop_Gold));
            Ruby_Textbox.text = (Convert_Money_Text(Ruby));
            Update_HUD(Active_Character_Static, true);
        }
        else if (SceneManager.GetActiveScene().name != "Victory Scene")
         {
            Update_XP(0);
            // In dungeon 6 on floor 3 this reads "3 / 7".
            FloorText.text = CurrentFloor + " / " + DetermineFloor();
            GoldAmount.text = Gold.ToString();
            Ruby_Textbox.text = Convert_Money_Text(Ruby);
            if (SceneManager.GetActiveScene().name != "Artifact_Selection_Scene")
            {
                Dungeon_Name_TMPro.text = Dungeon_Name_string;
            }
            Update_HUD(Active_Character_Static, false);
            // Two Misere_Gold stacks give 160.
            BonusAttackGold = (int)(80f * Misere_Gold);
        }
        // Boost expiry is checked only while at least one boost is active.
        if (Luck_Boost_Active || Gold_Boost_Active || XP_Boost_Active)
        {
            CheckBoosts();
        }
        if (Tom_Pieces >= 1 && DoOnce == false)
        {
            Unlock_Character("Tom");
            DoOnce = true;
        }
    }
    /// <summary>
    /// Any boost whose end time is now or earlier is switched off and its timer set back to the
    /// DefaultTime marker; a timer already at the marker lies in the past, so an idle boost stays
    /// off.
    /// </summary>
    public void CheckBoosts()
    {
        if (DateTime.Compare(DateTime.UtcNow.ToLocalTime(), Luck_Boost_timeleft) >= 0)
        {
            Luck_Boost_Active = false;
            Luck_Boost_timeleft = DefaultTime;

        }
        if (DateTime.Compare(DateTime.UtcNow.ToLocalTime(), Gold_Boost_timeleft) >= 0)
        {
            Gold_Boost_Active = false;
            Gold_Boost_timeleft = DefaultTime;
        }

        if (DateTime.Compare(DateTime.UtcNow.ToLocalTime(), XP_Boost_timeleft) >= 0)
        {
            XP_Boost_Active = false;
            XP_Boost_timeleft = DefaultTime;
        }
    }
    // Load Function outside of game
    public void LoadScene_from_Game(string NewScene)
    {
        // Turns on the Close_Floor animator and loads the scene 1.5 seconds later through
        // Delay_NextScene, leaving time for the closing animation.
        Close_Floor.enabled = true;
        StartCoroutine(Delay_NextScene(1.5f, NewScene));
    }
    public void SpecialLoadBoss() // Need this function to load the boss after the animation ends;
    {
        SceneManager.LoadScene("Boss_Battle");
    }
    // Save First Time Credit Card
    public void Save_CreditDetails()
    {
        // Copies each input field's text into the static list at the same position; the list needs
        // at least as many entries as there are fields, which Awake's four empty strings provide
        // for up to four fields.
        int j = 0;
        foreach (TMP_InputField item in Inputfield_TMP_Ref)
        {
            CreditCard_Details_Saved[j] = item.text;
            j++;
        }
    }
    public void DontSave_CreditDetails()
    {
        // Clears each field and stores the empty text at the matching position.
        int j = 0;
        foreach (TMP_InputField item in Inputfield_TMP_Ref)
        {
            item.text = "";
            CreditCard_Details_Saved[j] = item.text;
            j++;
        }
    }
    public void SaveGameButton()
    {
        // The toggle decides whether the typed details are kept in the static list or blanked.
        if (Toggle_Ref.GetComponent<Toggle>().isOn == true)
        {
            Save_CreditDetails();
        }
        else
        {
            DontSave_CreditDetails();
        }
    }
    public void Load_CreditDetails()
    {
        // Refills the input fields by position, and only when the saved flag is set and the list
        // has entries.
        if (CreditCard_Details_Saved.Count > 0 && CreditCard_Bool_Saved == true)
        {
            int j = 0;
            foreach (string item in CreditCard_Details_Saved)
            {
                Inputfield_TMP_Ref[j].text = item;
                j++;
            }
        }
    }
    /// <summary>
    /// Abbreviates a value with K, M, B, T or Q after dividing by the matching power of a thousand,
    /// with two decimals below 10, one below 100 and none above: 1500 gives "1.50K", 25300 gives
    /// "25.3K", 250000 gives "250K", and 999 stays "999". Values above 10^18 match no branch and
    /// return an empty string.
    /// </summary>
    public string Convert_Money_Text(float Amount)
    {
        string UI_string = "";
        string NewString = "";
        if (Amount <= 999)
        {
            UI_string = Amount.ToString();
        }
        else if (Amount > 999 && Amount <= 999999)
        {
            Amount = Amount / 1000;
            if (Amount < 10)
            {
                // Rounding can carry past the boundary: 9999 becomes 9.999, printed as "10.00K".
                NewString = Amount.ToString("F2");
            }
            else if (Amount >= 10 && Amount < 100)
            {
                NewString = Amount.ToString("F1");
            }
            else
            {
                NewString = Amount.ToString("F0");
            }
            UI_string = NewString + "K";
        }
        else if (Amount > 999999 && Amount <= 1000000000)
        {
            Amount = Amount / 1000000;
            if (Amount < 10)
            {
                NewString = Amount.ToString("F2");
            }
            else if (Amount >= 10 && Amount < 100)
            {
                NewString = Amount.ToString("F1");
            }
            else
            {
                NewString = Amount.ToString("F0");
            }
            UI_string = NewString + "M";
        }
        else if (Amount > 1000000000 && Amount <= 1000000000000)
        {
            Amount = Amount / 1000000000;
            if (Amount < 10)
            {
                NewString = Amount.ToString("F2");
            }
            else if (Amount >= 10 && Amount < 100)
            {
                NewString = Amount.ToString("F1");
            }
            else
            {
                NewString = Amount.ToString("F0");
            }
            UI_string = NewString + "B";
        }
        else if (Amount > 1000000000000 && Amount <= 1000000000000000)
        {
            Amount = Amount / 1000000000000;
            if (Amount < 10)
            {
                NewString = Amount.ToString("F2");
            }
            else if (Amount >= 10 && Amount < 100)
            {
                NewString = Amount.ToString("F1");
            }
            else
            {
                NewString = Amount.ToString("F0");
            }
            UI_string = NewString + "T";
        }
        else if (Amount > 1000000000000000 && Amount <= 1000000000000000000)
        {
            Amount = Amount / 1000000000000000;
            if (Amount < 10)
            {
                NewString = Amount.ToString("F2");
            }
            else if (Amount >= 10 && Amount < 100)
            {
                NewString = Amount.ToString("F1");
            }
            else
            {
                NewString = Amount.ToString("F0");
            }
            UI_string = NewString + "Q";
        }
        return UI_string;

    }
    /// <summary>
    /// true returns persistent gold, false returns rubies.
    /// </summary>
    public float ShareGold_or_Ruby(bool Choice)
    {
        if (Choice)
        {
            return Outloop_Gold;

        }
        else
        {
            return Ruby;
        }
    }
    public float Share_InLoop_Gold()
    {
        return Gold;
    }
    /// <summary>
    /// With the gold boost on, only the rise is doubled: Gold 100 and NewValue 150 give 100 + 50 ×
    /// 2 = 200. A lower or equal NewValue is stored as given.
    /// </summary>
    public void Update_InLoopGold(int NewValue)
    {
        if (Gold_Boost_Active && NewValue > Gold)
        {
            Gold = Gold + (NewValue - Gold) * 2; // the boost doubles the new income only
        }
        else
        {
            Gold = NewValue;
        }
    }
    /// <summary>
    /// true writes persistent gold, false writes rubies; both are truncated toward zero, so 12.7
    /// becomes 12.
    /// </summary>
    public void Update_Gold_or_Ruby(bool Choice, float Value)
    {
        if (Choice)
        {
            Outloop_Gold = (int)Value;

        }
        else
        {
            Ruby = (int)Value;
        }
    }
    // Characters
    public void ChangeCharacter(Character NewChara)
    {
        Active_Character_Static = NewChara;
    }
    public Character Active_Character()
    {
        return Active_Character_Static;
    }
    // Verify if CHARACTER IS UNLOCKED
    public void Unlock_Character(string CharaName)
    {
        if (CharaName == "Gold Seeker")
        {
            Unlocked_Character[1] = true;
        }
        else if (CharaName == "Queen")
        {
            Unlocked_Character[2] = true;
        }
        else if (CharaName == "Jester")
        {
            Unlocked_Character[3] = true;
        }
        else if (CharaName == "Tom")
        {
            Unlocked_Character[4] = true;
        }
        SaveManager.Instance.GoldSeeker = Unlocked_Character[1];
        SaveManager.Instance.Queen = Unlocked_Character[2];
        SaveManager.Instance.Jester = Unlocked_Character[3];
        SaveManager.Instance.Tom = Unlocked_Character[4];
        SaveManager.Instance.SaveData();
    }
    // Verify if in Shop or in Dungeon
    void Verify_if_in_Shop()
    {
        // In_Shop is computed once from Start and gates UpdateDungeonStuff.
        if (SceneManager.GetActiveScene().name == "EloShop")
        {
            In_Shop = true;

        }
        else
        {
            In_Shop = false;
        }
    }
    // ITEM RELATED
    // Return inventory List
    public List<string> Share_Inventory()
    {
        // Returns the static list itself, so callers that change it change the inventory.
        return Inventory;
    }
    /// <summary>
    /// Index is a 1-based slot, with slot k's count at 2k−2. A count above one drops by one;
    /// otherwise count and name go by calling RemoveAt twice at the same position, because the name
    /// slides into the count's place after the first removal. Later slots move down one place,
    /// which Modify_IndexesAfterRemoval mirrors in the UI.
    /// </summary>
    public void Remove_Item_From_List(int Index) // Remove from Inventory
    {
        if (Index == 1)
        {
            if (int.Parse(Inventory[0]) > 1)
            {
                Inventory[0] = (int.Parse(Inventory[0]) - 1).ToString();
            }
            else
            {
                Inventory.RemoveAt(0);
                Inventory.RemoveAt(0);
            }
        }
        else if (Index == 2)
        {
            if (int.Parse(Inventory[2]) > 1)
            {
                Inventory[2] = (int.Parse(Inventory[2]) - 1).ToString();
            }
            else
            {
                Inventory.RemoveAt(2);
                Inventory.RemoveAt(2);
            }
        }
        else if (Index == 3)
        {
            if (int.Parse(Inventory[4]) > 1)
            {
                Inventory[4] = (int.Parse(Inventory[4]) - 1).ToString();
            }
            else
            {
                Inventory.RemoveAt(4);
                Inventory.RemoveAt(4);
            }
        }
        else if (Index == 4)
        {
            if (int.Parse(Inventory[6]) > 1)
            {
                Inventory[6] = (int.Parse(Inventory[6]) - 1).ToString();
            }
            else
            {
                Inventory.RemoveAt(6);
                Inventory.RemoveAt(6);
            }
        }
        // Sell all;
        if (Index == 99)
        {
            // 99 empties the inventory and its visual slots; other values outside 1 to 4 change
            // nothing.
            Inventory.Clear();
            Inventory_Visual.GetComponent<Player_Inventory>().Clear_AllChildren();

        }
    }
    /// <summary>
    /// Each pass first tops up existing slots of the same item to MaxPerSlot, then opens one new
    /// slot if there are fewer than eight entries, until the quantity is placed or no slot is left.
    /// With MaxPerSlot 5, ["3","X"] plus 4 X fills the slot to 5, leaving 2, which opens ["2","X"].
    /// The visual inventory is then rebuilt from the list.
    /// </summary>
    public void Add_Item_To_List(int Quantity, Item ItemRef) // Add to Inventory
    {
        if (Inventory.Count > 0)
        {
            while (Quantity > 0)
            {
                for (int i = 1; i < Inventory.Count; i++, i++)
                {
                    if (ItemRef.Name == Inventory[i])
                    {
                        if (int.Parse(Inventory[i - 1]) + Quantity > ItemRef.MaxPerSlot)
                        {
                            Quantity = Quantity - (ItemRef.MaxPerSlot - int.Parse(Inventory[i - 1]));
                            Inventory[i - 1] = ItemRef.MaxPerSlot.ToString();
                        }
                        else
                        {
                            Inventory[i - 1] = (int.Parse(Inventory[i - 1]) + Quantity).ToString();
                            Quantity = 0;
                        }
                    }

                }
                // A new slot takes at most MaxPerSlot; the remainder waits for the next pass of
                // the while loop.
                if (Quantity > 0 && Inventory.Count < 8)
                {
                    if (Quantity > ItemRef.MaxPerSlot)
                    {
                        Inventory.Add(ItemRef.MaxPerSlot.ToString());
                        Inventory.Add(ItemRef.Name);
                        Quantity = Quantity - ItemRef.MaxPerSlot;

                    }
                    else
                    {
                        Inventory.Add(Quantity.ToString());
                        Inventory.Add(ItemRef.Name);
                        Quantity = 0;
                    }
                }
                else if (Quantity > 0)
                {
                    break; // every slot is full
                }
            }
        }
        else if (Inventory.Count < 8)
        {
            // An empty inventory gets one new slot holding the whole quantity.
            Inventory.Add(Quantity.ToString());
            Inventory.Add(ItemRef.Name);
        }
        // Updating Item Count
        Inventory_Visual.GetComponent<Player_Inventory>().Clear_AllChildren();
        // Names at positions 1, 3, 5 and 7 are drawn into visual slots 1 to 4, each with the count
        // stored just before it.
        for (int j = 1; j < Inventory.Count; j++, j++)
        {
            if (j == 1)
            {
                Inventory_Visual.GetComponent<Player_Inventory>().determine_Item(Inventory[j], int.Parse(Inventory[j - 1]), 1);
            }
            else if (j == 3)
            {
                Inventory_Visual.GetComponent<Player_Inventory>().determine_Item(Inventory[j], int.Parse(Inventory[j - 1]), 2);
            }
            else if (j == 5)
            {
                Inventory_Visual.GetComponent<Player_Inventory>().determine_Item(Inventory[j], int.Parse(Inventory[j - 1]), 3);
            }
            else if (j == 7)
            {
                Inventory_Visual.GetComponent<Player_Inventory>().determine_Item(Inventory[j], int.Parse(Inventory[j - 1]), 4);
            }
        }
    }
    /// <summary>
    /// Free space is (4 − used slots) × MaxPerSlot plus the room left in partly filled slots of the
    /// same item: with MaxPerSlot 5, four full slots where one X slot holds 3 give 2 for X. The
    /// result is true whenever that figure is above zero.
    /// </summary>
    public bool Verify_Inventory(int Quantity, Item ItemRef) // return true if there's enought spaces
    {
        bool SpaceLeft = false;
        int AvailableSpace = (Inventory.Count / 2) * ItemRef.MaxPerSlot;
        if (Inventory.Count == 0)
        {
            AvailableSpace = 4 * ItemRef.MaxPerSlot;
        }
        else if (Inventory.Count == 2)
        {
            AvailableSpace = 3 * ItemRef.MaxPerSlot;
        }
        else if (Inventory.Count == 4)
        {
            AvailableSpace = 2 * ItemRef.MaxPerSlot;
        }
        else if (Inventory.Count == 6)
        {
            AvailableSpace = 1 * ItemRef.MaxPerSlot;
        }
        else
        {
            AvailableSpace = 0;
        }
        for (int i = 1; i < Inventory.Count; i++, i++)
        {
            if ((ItemRef.Name == Inventory[i]) && int.Parse(Inventory[i - 1]) < ItemRef.MaxPerSlot)
            {
                AvailableSpace = AvailableSpace + (ItemRef.MaxPerSlot - int.Parse(Inventory[i - 1]));
            }
        }
        if (AvailableSpace > 0)
        {
            SpaceLeft = true;
        }
        return SpaceLeft;
    }
    /// <summary>
    /// After slot k is removed from the list, visual children with an Index from k+1 to 4 move down
    /// by one, so removing slot 2 turns 3 into 2 and 4 into 3; the else-if chain tests each child's
    /// index once, so none drops twice.
    /// </summary>
    public void Modify_IndexesAfterRemoval(int Index)
    {
        if (Index == 1)
        {
            foreach (Transform item in Inventory_Visual.GetComponent<Player_Inventory>().Parent_Box.transform)
            {
                if (item.GetComponent<Small_inventory>().Index == 2)
                {
                    item.GetComponent<Small_inventory>().Index -= 1;
                }
                else if (item.GetComponent<Small_inventory>().Index == 3)
                {
                    item.GetComponent<Small_inventory>().Index -= 1;
                }
                else if (item.GetComponent<Small_inventory>().Index == 4)
                {
                    item.GetComponent<Small_inventory>().Index -= 1;
                }
            }
        }
        else if (Index == 2)
        {
            foreach (Transform item in Inventory_Visual.GetComponent<Player_Inventory>().Parent_Box.transform)
            {
                if (item.GetComponent<Small_inventory>().Index == 3)
                {
                    item.GetComponent<Small_inventory>().Index -= 1;
                }
                else if (item.GetComponent<Small_inventory>().Index == 4)
                {
                    item.GetComponent<Small_inventory>().Index -= 1;
                }
            }
        }
        else if (Index == 3)
        {
            foreach (Transform item in Inventory_Visual.GetComponent<Player_Inventory>().Parent_Box.transform)
            {
                if (item.GetComponent<Small_inventory>().Index == 4)
                {
                    item.GetComponent<Small_inventory>().Index -= 1;
                }
            }
        }
    }
    // ARTIFACT RELATED
    public List<string> Share_Artifact_Inventory()
    {
        // Returns the live static list, not a copy.
        return Artifacts_Inventory;
    }
    /// <summary>
    /// Index is a 1-based slot: the name is read at 2·Index−1 and the count at 2·Index−2, and
    /// Deactivate_Artifacts runs once per copy before both entries are removed. Slot 2 of
    /// ["1","A","2","B"] undoes B twice and leaves ["1","A"].
    /// </summary>
    public void Remove_Artifact_from_Inventory(int Index)
    {
        foreach (var item in CompleteArtifactList)
        {
            if (item.Name == Artifacts_Inventory[Index * 2 - 1])
            {
                for (int j = int.Parse(Artifacts_Inventory[Index * 2 - 2]); j > 0; j--)
                {
                    Deactivate_Artifacts(item); // Remove the effect of artif afeter use and remove from inv
                }
            }
        }
        Artifacts_Inventory.RemoveAt(Index * 2 - 2);
        Artifacts_Inventory.RemoveAt(Index * 2 - 2);
    }
    /// <summary>
    /// Artifacts use the same count/name pairs as items, but with no slot limit: a known name has
    /// its count raised by one, and a new one is appended as "1" and its name. OnAdditionArtifacts
    /// then applies one copy's lasting effect, so stacked copies add up.
    /// </summary>
    public void Add_Artifact_To_Inventory(Artifact New_Artif)
    {
        bool AlreadyExist = false;
        if (Artifacts_Inventory.Count > 0)
        {
            for (int i = 1; i < Artifacts_Inventory.Count; i++, i++)
            {
                if (Artifacts_Inventory[i] == New_Artif.Name)
                {
                    Artifacts_Inventory[i - 1] = (int.Parse(Artifacts_Inventory[i - 1]) + 1).ToString();
                    AlreadyExist = true;
                }
            }
            if (AlreadyExist == false)
            {
                Artifacts_Inventory.Add("1");
                Artifacts_Inventory.Add(New_Artif.Name);
            }
        }
        else
        {
            Artifacts_Inventory.Add("1");
            Artifacts_Inventory.Add(New_Artif.Name);
        }
        OnAdditionArtifacts(New_Artif);
    }
    public void Empty_Artifact_Inventory()
    {
        Artifacts_Inventory.Clear();
    }
    // LIFE STONES
    public int Share_Amount_LifeStones()
    {
        return Amount_of_Life_stones;
    }
    public void Update_LifeStone_Count(int New_Value)
    {
        Amount_of_Life_stones = New_Value;
    }
    // ON USING ITEMS
    // UPDATE MAXHP/ATTACK, Defense
    //PLAYER_RELATED
    public void PlayerDeath()
    {
        // With an Usbolos coin left, the character comes back at half max health and one coin is
        // used up. Otherwise a death screen is placed under the canvas at scale 1 and the origin,
        // and Alive goes false.
        if (Usbolos_Coins > 0)
        {
            Alive = false;
            Active_Character().Health = (Active_Character_Static.Max_Health / 2);
            Usbolos_Coins--;
            Alive = true;
        }
        else
        {
            GameObject Death = Instantiate(DeathPrefab, transform);
            Death.transform.SetParent(Canvas_Ref.transform);
            Death.transform.localScale = new Vector3(1, 1, 1);
            Death.transform.localPosition = new Vector3(0, 0, 0);
            Death.GetComponent<Death_Screen_Script>().FloorManaRef = this;
            Alive = false;
        }
    }
    /// <summary>
    /// A change that would take max health below zero calls PlayerDeath and leaves max health as it
    /// was. Lvl chooses the bookkeeping: true counts the change in BonusLvl_Health, cleared at the
    /// end of a floor; false counts it in Bonus_Health, cleared when the run's artifacts are reset.
    /// </summary>
    private void Update_MaxHealth(int Boost, bool Lvl)
    {
        if (Active_Character_Static.Max_Health + Boost < 0)
        {
            Boost = -(Boost + Active_Character_Static.Max_Health); // Return the Boost Negative value as exact to  float be Null
            PlayerDeath();
        }
        else
        {
            Active_Character_Static.Max_Health = Active_Character_Static.Max_Health + Boost;
        }
        if (Lvl == true)
        {
            BonusLvl_Health = BonusLvl_Health + Boost;
        }
        else
        {
            Bonus_Health = Bonus_Health + Boost;
        }
    }
    /// <summary>
    /// Attack or armor is kept at zero or above, and the amount actually applied is what gets
    /// recorded, so Reset_MaxHP_Att_Def can subtract it exactly: attack 10 with a boost of −15
    /// becomes 0 and records −10. Lvl true records in the floor counters, false in the run
    /// counters.
    /// </summary>
    public void Update_AttackDefence(int Boost, bool AttackOrDefence, bool Lvl)
    {
        if (AttackOrDefence) // true = attack, false = defence
        {
            if (Active_Character_Static.Attack + Boost < 0)
            {
                Boost = -Active_Character_Static.Attack;
                Active_Character_Static.Attack = 0;
            }
            else
            {
                Active_Character_Static.Attack = Active_Character_Static.Attack + Boost;
            }
            if (Lvl == true)
            {
                Increased_Attack_Floor = Increased_Attack_Floor + Boost;
            }
            else
            {
                Increased_Attack = Increased_Attack + Boost;
            }
        }
        else
        {
            if (Active_Character_Static.Armor + Boost < 0)
            {
                Boost = -Active_Character_Static.Armor;
                Active_Character_Static.Armor = 0;
            }
            else
            {
                Active_Character_Static.Armor = Active_Character_Static.Armor + Boost;
            }
            if (Lvl == true)
            {
                Increased_Defence_Floor = Increased_Defence_Floor + Boost;
            }
            else
            {
                Increased_Defence = Increased_Defence + Boost;
            }
        }
    }
    /// <summary>
    /// Lvl true undoes only floor bonuses; false undoes floor and run bonuses together and zeroes
    /// both sets of counters.
    /// </summary>
    private void Reset_MaxHP_Att_Def(bool Lvl) // Reset Attack bonus Health Defense to Base Level
    {
        if (Lvl == true)
        {
            Active_Character_Static.Armor = Active_Character_Static.Armor - Increased_Defence_Floor;
            Increased_Defence_Floor = 0;
            Active_Character_Static.Attack = Active_Character_Static.Attack - Increased_Attack_Floor;
            Increased_Attack_Floor = 0;
            Active_Character_Static.Max_Health = Active_Character_Static.Max_Health - BonusLvl_Health;
            BonusLvl_Health = 0;
        }
        else
        {
            Active_Character_Static.Armor = Active_Character_Static.Armor - Increased_Defence - Increased_Defence_Floor;
            Increased_Defence_Floor = 0;
            Increased_Defence = 0;
            Active_Character_Static.Attack = Active_Character_Static.Attack - Increased_Attack - Increased_Attack_Floor;
            Increased_Attack_Floor = 0;
            Increased_Attack = 0;
            Active_Character_Static.Max_Health = Active_Character_Static.Max_Health - BonusLvl_Health - Bonus_Health;
            BonusLvl_Health = 0;
            Bonus_Health = 0;
        }
    }
    // XP UI
    public void Update_XP(int Add_amount)
    {
        if (XP_Boost_Active)
        {
            Add_amount = (int)(Add_amount * 1.5f);
        }
        while (Add_amount > 0)
        {
            // 15 * n + 115
            if (Add_amount + Active_Character_Static.XP > (15 * (Active_Character_Static.Level) + 115))
            {
                Active_Character_Static.XP = Add_amount + Active_Character_Static.XP - (15 * (Active_Character_Static.Level) + 115); // what is left past this level
                Level_Up();
                Add_amount = Active_Character_Static.XP;
                Active_Character_Static.XP = 0;
            }
            else
            {
                Active_Character_Static.XP = Active_Character_Static.XP + Add_amount;
                Add_amount = 0;
            }
        }
    }
    /// <summary>
    /// Raises the level, adds the character's per-level health to the live max health, and saves a
    /// base max health that leaves out run bonuses: starting health plus the gain for each level
    /// above 1. The Adventurer at level 2 saves 8 × 2 + 192 = 208, which is 200 + 8.
    /// </summary>
    private void Level_Up()
    {
        Active_Character_Static.Level = Active_Character_Static.Level + 1;
        if (Active_Character().Name == "Adventurer")
        {
            SaveManager.Instance.CharacterLvl[0] = Active_Character().Level;
            Active_Character().Max_Health = Active_Character().Max_Health + 8;
            SaveManager.Instance.CharaMaxHp[0] = 8 * Active_Character_Static.Level + 192;
        }
        else if (Active_Character().Name == "Gold Seeker")
        {
            SaveManager.Instance.CharacterLvl[1] = Active_Character().Level;
            Active_Character().Max_Health = Active_Character().Max_Health + 6;
            SaveManager.Instance.CharaMaxHp[1] = 6 * Active_Character_Static.Level + 144;
        }
        else if (Active_Character().Name == "Queen")
        {
            SaveManager.Instance.CharacterLvl[2] = Active_Character().Level;
            Active_Character().Max_Health = Active_Character().Max_Health + 7;
            SaveManager.Instance.CharaMaxHp[2] = 7 * Active_Character_Static.Level + 168;
        }
        else if (Active_Character().Name == "Jester")
        {
            SaveManager.Instance.CharacterLvl[3] = Active_Character().Level;
            Active_Character().Max_Health = Active_Character().Max_Health + 4;
            SaveManager.Instance.CharaMaxHp[3] = 4 * Active_Character_Static.Level + 171;
        }
        SaveManager.Instance.SaveData();

    }
    /// <summary>
    /// The shop shows only XP and boost icons; dungeon scenes also set both health sliders' ranges
    /// from max health. The XP bar's top equals the level-up limit in Update_XP, 15 × level + 115.
    /// </summary>
    private void Update_HUD(Character PlayerChara, bool InShop)
    {
        Character_Icon.gameObject.GetComponent<Image>().sprite = Active_Character_Static.Close_Up_Image;
        if (InShop)
        {
            XP_slider.minValue = 0f;
            XP_slider.maxValue = PlayerChara.Level * 15 + 115;
            XP_slider.value = PlayerChara.XP;
            if (Gold_Boost_Active)
            {
                GoldBoost_Img.gameObject.SetActive(true);
            }
            else
            {
                GoldBoost_Img.gameObject.SetActive(false);
            }
            if (XP_Boost_Active)
            {
                XPBoost_Img.gameObject.SetActive(true);
            }
            else
            {
                XPBoost_Img.gameObject.SetActive(false);
            }
            if (Luck_Boost_Active)
            {
                LuckBoost_Img.gameObject.SetActive(true);
            }
            else
            {
                LuckBoost_Img.gameObject.SetActive(false);
            }

        }
        else
        {
            Player_HP_Slider.minValue = 0f;
            Player_Hp_SliderJuice.minValue = 0f;
            Player_HP_Slider.maxValue = PlayerChara.Max_Health;
            Player_Hp_SliderJuice.maxValue = PlayerChara.Max_Health;
            Player_HP_Slider.value = PlayerChara.Health;
            XP_slider.minValue = 0f;
            XP_slider.maxValue = PlayerChara.Level * 15 + 115;
            XP_slider.value = PlayerChara.XP;
            if (Gold_Boost_Active)
            {
                GoldBoost_Img.gameObject.SetActive(true);
            }
            else
            {
                GoldBoost_Img.gameObject.SetActive(false);
            }
            if (XP_Boost_Active)
            {
                XPBoost_Img.gameObject.SetActive(true);
            }
            else
            {
                XPBoost_Img.gameObject.SetActive(false);
            }
            if (Luck_Boost_Active)
            {
                LuckBoost_Img.gameObject.SetActive(true);
            }
            else
            {
                LuckBoost_Img.gameObject.SetActive(false);
            }
        }
        // Level text uses the money abbreviation, so level 1500 would read "1.50K".
        Level.text = Convert_Money_Text(Active_Character().Level);
    }
    /// <summary>
    /// Number of floors by dungeon index: below 5 gives 5, 5–7 gives 7, 8–9 gives 10, 10–12 gives
    /// 15, 13–19 gives 17, and 20 or more gives 20.
    /// </summary>
    private int DetermineFloor()
    {
        int Floor = 1;
        if (FloorManager.instance.ShareCurrentDungeon() < 5)
        {
            Floor = 5;
        }
        else if (FloorManager.instance.ShareCurrentDungeon() < 8 && FloorManager.instance.ShareCurrentDungeon() >= 5)
        {
            Floor = 7;
        }
        else if (FloorManager.instance.ShareCurrentDungeon() < 10 && FloorManager.instance.ShareCurrentDungeon() >= 8)
        {
            Floor = 10;
        }
        else if (FloorManager.instance.ShareCurrentDungeon() < 13 && FloorManager.instance.ShareCurrentDungeon() >= 10)
        {
            Floor = 15;
        }
        else if (FloorManager.instance.ShareCurrentDungeon() < 20 && FloorManager.instance.ShareCurrentDungeon() >= 13)
        {
            Floor = 17;
        }
        else if (FloorManager.instance.ShareCurrentDungeon() >= 20)
        {
            Floor = 20;
        }
        return Floor;
    }

    // ARTIFACTS EFFECTS
    public void OnAdditionArtifacts(Artifact Artifact_Used)
    {
        if (Artifact_Used.Code == "A-005")
        {
            Consumable_Boosts += 0.05f;
        }

        else if (Artifact_Used.Code == "A-007")
        {
            Abilities_Boost += 0.1f;
        }
        else if (Artifact_Used.Code == "A-009")
        {
            Healing_Boost += 0.05f;
        }
        else if (Artifact_Used.Code == "A-012")
        {
            Usbolos_Coins += 1;
        }
        else if (Artifact_Used.Code == "A-001")
        {
            // A-001 lowers max health by 20 as a run bonus, then brings current health down to the
            // new cap if it is above it.
            Update_MaxHealth(-20, false);
            if (Active_Character().Health > Active_Character().Max_Health)
            {
                Active_Character_Static.Health = Active_Character_Static.Max_Health;
            }
        }
        else if (Artifact_Used.Code == "A-006")
        {
            // Random.Range with ints excludes its upper bound, so with three slots it picks 1, 2
            // or 3; the artifact just added is among the candidates.
            if (Artifacts_Inventory.Count > 1)
            {
                Remove_Artifact_from_Inventory(UnityEngine.Random.Range(1, Artifacts_Inventory.Count / 2 + 1));
            }
        }
        else if (Artifact_Used.Code == "Evil-008")
        {
            // Percentages of current stats, truncated: attack 34 gains 1 (from 1.7) and armor 23
            // loses 1 (from 1.15).
            Update_AttackDefence((int)(0.05f * Active_Character().Attack), true, false);
            Update_AttackDefence((-(int)(0.05f * Active_Character().Armor)), false, false);

        }
        else if (Artifact_Used.Code == "A-010")
        {
            Update_AttackDefence((int)(0.03f * Active_Character().Attack), true, false);
        }
        else if (Artifact_Used.Code == "A-018")
        {
            Ircel_Grace = true;
        }
        else if (Artifact_Used.Code == "A-019")
        {
            Ircels_Will = true;
        }
        else if (Artifact_Used.Code == "A-016")
        {
            BrokenBats += 1;
        }
        else if (Artifact_Used.Code == "G-003")
        {
            GoldCard_Boost += 0.04f;
        }
        else if (Artifact_Used.Code == "Q-005")
        {
            Update_MaxHealth(7, false);
        }
        else if (Artifact_Used.Code == "G-005")
        {
            Midas_Curse_Active = true;
        }
        else if (Artifact_Used.Code == "J-002")
        {
            DodgeProbability += 2;
        }
        else if (Artifact_Used.Code == "G-004")
        {
            Buy_Boost += 1;
        }
        else if (Artifact_Used.Code == "A-017")
        {
            DoubleStarter = true;
        }
        else if (Artifact_Used.Code == "J-003")
        {
            Killing_Gold += 0.03f;
        }
        else if (Artifact_Used.Code == "J-004")
        {
            Decree_Execute = true;
        }
        else if (Artifact_Used.Code == "A-013")
        {
            Killing_XP += 0.05f;
        }
        else if (Artifact_Used.Code == "J-001")
        {
            Flee_Active += 2;
        }
        else if (Artifact_Used.Code == "G-001")
        {
            Misere_Gold += 1;
        }
        else if (Artifact_Used.Code == "Q-002")
        {
            Bloody_AxeHealing += 0.01f;
        }
        else if (Artifact_Used.Code == "Q-004")
        {
            Knights_Ready += 1;
        }
        else if (Artifact_Used.Code == "Q-003")
        {
            DoubleAttack_Chance += 2;
        }
    }
    /// <summary>
    /// Effects replayed at the start of a floor by Start_Artifact_Open; the tile-revealing codes
    /// need TouchTiles_Ref set beforehand.
    /// </summary>
    public void OnStartArtifacts(Artifact Artifact_Used)
    {
        if (Artifact_Used.Code == "A-002")
        {
            TouchTiles_Ref.Reveal_Random_Type_Tile();
        }
        else if (Artifact_Used.Code == "A-003")
        {
            Shield_of_Xaaj = true;
        }
        else if (Artifact_Used.Code == "A-004")
        {
            Protection_Charm = true;
        }
        else if (Artifact_Used.Code == "A-011")
        {
            print("reveal door or key");
            TouchTiles_Ref.Reveal_KeyDoor();
        }
        else if (Artifact_Used.Code == "A-014")
        {
            TouchTiles_Ref.Reveal_Shop();
        }
        else if (Artifact_Used.Code == "Q-001")
        {
            // *3ATK for each koth ever acquired;
            int Total = 0;
            // Counts sit at even positions, so this totals every held copy: counts 2 and 1 give 3,
            // and 3 × 3 = 9 is added to Increased_Attack.
            for (int i = 0; i < Artifacts_Inventory.Count; i++, i++)
            {
                Total = Total + int.Parse(Artifacts_Inventory[i]);
            }
            Increased_Attack += Total * 3;
        }
        else if (Artifact_Used.Code == "G-002") // pocket shop
        {
            Pocket_Shop_Active = true;
        }
    }
    /// <summary>
    /// Takes back one copy's effect; Remove_Artifact_from_Inventory calls it once per copy held.
    /// </summary>
    public void Deactivate_Artifacts(Artifact Artifact_Used)
    {
        // Constant artifact Deactivating
        if (Artifact_Used.Code == "A-005")
        {
            Consumable_Boosts -= 0.05f;
        }
        else if (Artifact_Used.Code == "A-007")
        {
            Abilities_Boost -= 0.1f;
        }
        else if (Artifact_Used.Code == "A-009")
        {
            Healing_Boost -= 0.05f;
        }
        else if (Artifact_Used.Code == "A-012")
        {
            Usbolos_Coins -= 1;
        }
        else if (Artifact_Used.Code == "A-001")
        {
            Update_MaxHealth(20, false);
        }
        else if (Artifact_Used.Code == "Evil-008")
        {
            Update_AttackDefence(-(int)(0.05f * Active_Character().Attack), true, false);
            Update_AttackDefence((int)(0.05f * Active_Character().Armor), false, false);
        }
        else if (Artifact_Used.Code == "A-010")
        {
            Update_AttackDefence(-(int)(0.03f * Active_Character().Attack), true, false);
        }
        else if (Artifact_Used.Code == "A-016")
        {
            BrokenBats -= 1;
        }
        else if (Artifact_Used.Code == "G-003")
        {
            GoldCard_Boost -= 0.04f;
        }
        else if (Artifact_Used.Code == "Q-005")
        {
            Update_MaxHealth(-7, false);
        }
        else if (Artifact_Used.Code == "G-005")
        {
            Midas_Curse_Active = false;
        }
        else if (Artifact_Used.Code == "J-002")
        {
            DodgeProbability -= 2;
        }
        else if (Artifact_Used.Code == "G-004")
        {
            Buy_Boost -= 1;
        }
        else if (Artifact_Used.Code == "A-017")
        {
            DoubleStarter = false;
        }
        else if (Artifact_Used.Code == "J-003")
        {
            Killing_Gold -= 0.03f;
        }
        else if (Artifact_Used.Code == "J-004")
        {
            Decree_Execute = false;
        }
        else if (Artifact_Used.Code == "A-013")
        {
            Killing_XP -= 0.05f;
        }
        else if (Artifact_Used.Code == "J-001")
        {
            Flee_Active -= 2;
        }
        else if (Artifact_Used.Code == "G-001")
        {
            Misere_Gold -= 1;
        }
        else if (Artifact_Used.Code == "G-002") // pocket shop
        {
            Pocket_Shop_Active = false;
        }
        else if (Artifact_Used.Code == "Q-002")
        {
            Bloody_AxeHealing -= 0.01f;
        }
        else if (Artifact_Used.Code == "Q-004")
        {
            Knights_Ready -= 1;
        }
        else if (Artifact_Used.Code == "Q-003")
        {
            DoubleAttack_Chance -= 2;
        }
        else if (Artifact_Used.Code == "A-004")
        {
            Protection_Charm = false;
        }
        else if (Artifact_Used.Code == "Q-001")
        {
            int Total = 0;
            // *3ATK for each koth ever acquired;
            for (int i = 0; i < Artifacts_Inventory.Count; i++, i++)
            {
                Total = Total + int.Parse(Artifacts_Inventory[i]);
            }
            Increased_Attack -= Total * 3;
        }
    }
    /// <summary>
    /// Reset_MaxHP_Att_Def(false) has to run first, while the bonus counters still hold their
    /// values, so the stats lose exactly what was added; only then are the modifiers put back to
    /// neutral values.
    /// </summary>
    public void Deactivate_Artifacts_All()
    {
        Reset_MaxHP_Att_Def(false);
        Consumable_Boosts = 1f;
        Abilities_Boost = 1f;
        Healing_Boost = 1f;
        Usbolos_Coins = 0;
        Increased_Attack = 0;
        Increased_Defence = 0;
        BrokenBats = 0;
        GoldCard_Boost = 1f;
        Bonus_Health = 0;
        Midas_Curse_Active = false;
        DodgeProbability = 0;
        Buy_Boost = 0;
        DoubleStarter = false;
        Killing_Gold = 1f;
        Decree_Execute = false;
        Killing_XP = 1f;
        Flee_Active = 0;
        Misere_Gold = 0;
        Bloody_AxeHealing = 0f;
        Knights_Ready = 0;
        DoubleAttack_Chance = 0;
        Protection_Charm = false;
        Shield_of_Xaaj = false;
        Ircels_Will = false;
        Ircels_Will_amount = 0;
        Ircel_Grace = false;
    }
    public void Update_ArtifactList(List<Artifact> newList)
    {
        CompleteArtifactList = newList;
    }
    // Clearing Artifacts after a death
    public void RemoveAllArtifacts()
    {
        Artifacts_Inventory.Clear();
        Deactivate_Artifacts_All();
    }
    // ITEMS IN GAME (0)
    // ON USING ITEMS
    public void Activate_Item(Item UsedItem)
    {
        if (UsedItem.Code == "001") // Soup
        {
            // Soup heals 6% of max health times the factor, capped at max: max 200 gives 12 × 2 =
            // 24.
            if (Active_Character().Health + (int)(Active_Character().Max_Health * 0.06f) * (Consumable_Boosts + Healing_Boost) < Active_Character().Max_Health)
            {
                Active_Character_Static.Health = Active_Character_Static.Health + (int)(Active_Character().Max_Health * 0.06f * (Consumable_Boosts + Healing_Boost));
            }
            else
            {
                Active_Character_Static.Health = Active_Character_Static.Max_Health;
            }
            Instantiate(HealParticle, (player.transform.position + new Vector3(0f, 0f, -0.1f)), Quaternion.Euler(-90, 180, 0));
            Audio.PlayOneShot(ItemSound);
        }
        else if (UsedItem.Code == "002") // Cupcake
        {
            // Cupcake raises health and max health by 5 × factor, which is 10 at defaults; the max
            // health part counts as a run bonus.
            Active_Character_Static.Health = Active_Character_Static.Health + (int)(5 * (Consumable_Boosts + Healing_Boost));
            Update_MaxHealth((int)(5 * (Consumable_Boosts + Healing_Boost)), false);
            Instantiate(CupcakeParticle, (player.transform.position + new Vector3(0f, 0f, -0.1f)), Quaternion.Euler(-90, 180, 0));
            Audio.PlayOneShot(ItemSound);
        }
        else if (UsedItem.Code == "003") // Berserkler Potion
        {
            // Berserker adds 7% of attack times Consumable_Boosts as a floor bonus that EndOfFloor
            // removes; attack 34 gains 2.
            Update_AttackDefence((int)(0.07f * Active_Character().Attack * Consumable_Boosts), true, true);
            Instantiate(BerzerkParticle, (player.transform.position + new Vector3(0f, 0f, -0.1f)), Quaternion.Euler(-90, 180, 0));
            Audio.PlayOneShot(ItemSound);
        }
        else if (UsedItem.Code == "004") // Bonfire
        {
            Active_Character().Health = Active_Character().Max_Health;

        }
        else if (UsedItem.Code == "005") // Clear Sight Potion
        {
            // Clear Sight acts only in Basic_Scene.
            if (SceneManager.GetActiveScene().name == "Basic_Scene")
            {
                TouchTiles_Ref.Reveal_Random_Type_Tile();
                Instantiate(ClearSightParticle, (player.transform.position + new Vector3(0f, 0f, -0.1f)), Quaternion.Euler(-90, 180, 0));
                Audio.PlayOneShot(ItemSound);
            }
        }
        else if (UsedItem.Code == "006") // BoMb
        {
            // Bomb damage is attack times Consumable_Boosts, sent to the tiles in Basic_Scene or
            // to the boss in Boss_Battle.
            if (SceneManager.GetActiveScene().name == "Basic_Scene")
            {
                TouchTiles_Ref.Deal_Bomb_Dmg((int)(Active_Character().Attack * Consumable_Boosts));
            }
            else if (SceneManager.GetActiveScene().name == "Boss_Battle")
            {
                BossRef.Deal_Bomb_Dmg((int)(Active_Character().Attack * Consumable_Boosts));
            }
        }
        else if (UsedItem.Code == "008") // Invisible
        {
            Invisible = Invisible + (int)(5 * (Consumable_Boosts + Abilities_Boost));
            InvisibleParticle.gameObject.transform.localScale = new Vector3(1, 1, 1);
            InvisibleParticle.Play();
            Audio.PlayOneShot(ItemSound);
        }
    }
    // Item_Related_Functions
    public int Share_Invisibility()
    {
        return Invisible;
    }
    public void Update_Invisibility(int NewValue)
    {
        Invisible = NewValue;
    }
    // Floor Related Varaibles
    public int Share_Floor()
    {
        return CurrentFloor;
    }
    public void Update_Floor(int NewValue)
    {
        CurrentFloor = NewValue;
    }
    // Character_Stats
    public void Open_CharacterStats()
    {
        GameObject Player_Stats = Instantiate(PlayerStats, transform);
        Player_Stats.transform.SetParent(Canvas_Ref.transform);
        Player_Stats.transform.localPosition = new Vector3(0, 0, 0);
        Player_Stats.GetComponent<Player_Stats_script>().Floor_Mana_Ref = this;
        Alive = false;
        StartCoroutine(Scale_Item(Player_Stats, new Vector3(0, 0, 0), new Vector3(1, 1, 0),0.3f,1f, false));
    }
    // Some minor animations Can be fine tuned later
    public IEnumerator Scale_Item(GameObject Object, Vector3 a, Vector3 b, float time, float Speed, bool Backwards)
    { //start and end are two locationals where the animation Object has to move
        float i = 0.0f;
        // rate = Speed / time, so time 0.3 and Speed 1 give about 3.33 per second and the scale
        // reaches its target in about 0.3 seconds; Vector3.Lerp clamps its factor at 1, so the
        // last frame lands on the target. Backwards swaps the two ends.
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
    public IEnumerator Blink_Object(Image Object, float Delay)
    {

        // Flips the image between fully transparent and fully opaque every Delay seconds until the
        // coroutine is stopped; the switch matches the alpha's text, "0" or "1".
        while (true)
        {
            switch (Object.color.a.ToString())
            {
                case "0":
                    Object.color = new Color(Object.color.r, Object.color.g, Object.color.b, 1f);
                    yield return new WaitForSeconds(Delay);
                    break;
                case "1":
                    Object.color = new Color(Object.color.r, Object.color.g, Object.color.b, 0f);
                    yield return new WaitForSeconds(Delay);
                    break;
            }
        }

    }
    public IEnumerator Delay_NextScene(float Delay, string SceneName)
    {
        // Waits in real game time before loading, so a closing animation started just before can
        // play out.
        yield return new WaitForSeconds(Delay);
        SceneManager.LoadScene(SceneName);
    }
    // DUNGEONS RELATED

    // CurrentDungeon_Unlocked
    public int ShareCurrentDungeon_Unlocked()
    {
        return CurrentDungeon_Unlocked;
    }
    public int ShareCurrentDungeon()
    {
        return CurrentDungeon;
    }
    public float SharePosition_DungeonMap()
    {
        // Dungeon Map Slider
        return Position_DungeonMap;
    }
    public void UpdatePosition_DungeonMap(float NewValue)
    {
        // Dungeon Map Slider
        Position_DungeonMap = NewValue;
    }
    // Inventory
    public void EndOfFloor() //Go To Selection Scene
    {
        // Plays the closing animation, marks the player as not alive, strips floor-only bonuses,
        // schedules the artifact selection scene 1.5 seconds ahead and saves; run bonuses and
        // artifacts stay.
        Close_Floor.enabled = true;
        Alive = false;
        Reset_MaxHP_Att_Def(true); // Back to base character stats
        StartCoroutine(Delay_NextScene(1.5f, "Artifact_Selection_Scene"));
        SaveManager.Instance.SaveData();
    }
    /// <summary>
    /// Steps through the end of a dungeon: a floor scene leads to Boss_Battle, the boss leads to
    /// Victory Scene, and from the victory scene the run is banked and the shop loads.
    /// RemoveAllArtifacts runs first in each case.
    /// </summary>
    public void EndofDungeon()
    {
        RemoveAllArtifacts();
        if (SceneManager.GetActiveScene().name == "Victory Scene") // Victory Scene Is attatched to a Dungeon
        {
            // Do the new Gold, Rubys
            if (CurrentDungeon == CurrentDungeon_Unlocked) // only add a new unlock when I win, not each time I enter;
            {
                // Unlocks the next dungeon only when the one just won was the highest unlocked, so
                // replaying an earlier dungeon unlocks nothing.
                CurrentDungeon_Unlocked = CurrentDungeon_Unlocked + 1;
            }
            Active_Character_Static.Max_Health = Active_Character_Static.Max_Health - BonusLvl_Health - Bonus_Health;
            Active_Character_Static.Health = Active_Character_Static.Max_Health;
            // Run gold and rubies are added to the persistent totals and saved by DefaultSave
            // before the totals are zeroed below; EloShop's Start reads them back from the save.
            Outloop_Gold = Outloop_Gold + FloorManager.Gold;
            Ruby = Ruby + IngameRuby;
            SaveManager.Instance.GoldOutRun = Outloop_Gold;
            SaveManager.Instance.Ruby = Ruby;
            SaveManager.Instance.DungeonUnlocked = CurrentDungeon_Unlocked;
            DefaultSave();
            Invisible = 0;
            Update_Gold_or_Ruby(true, 0);
            Update_Gold_or_Ruby(false, 0);
            PlayerDeathCount = 0;

            LoadScene_from_Game("EloShop");
        }
        else if (SceneManager.GetActiveScene().name == "Boss_Battle")
        {
            LoadScene_from_Game("Victory Scene");
        }
        else
        {
            LoadScene_from_Game("Boss_Battle");
        }
    }
    public void UpdateDungeonStuff()
    {
        // Acts only in the shop: each dungeon child of the map receives its position in child
        // order through CheckDungeon.
        if (In_Shop)
        {
            int i = 0;
            foreach (Transform item in MapConRef.DungeonParents.transform)
            {
                item.gameObject.GetComponent<Dungeon_Prefab>().CheckDungeon(i);
                i++;
            }
        }
    }
    public void Open_Dungeon(string Name, int Dungeon_Number)
    {
        // SceneManager.LoadScene completes on the next frame, so the name set after the call is in
        // place when the new scene reads it.
        CurrentDungeon = Dungeon_Number;
        CurrentFloor = 1;
        SceneManager.LoadScene("Basic_Scene");
        Dungeon_Name_string = Name;
    }
    // Character_Sheet
    public void CreateDefault_Adventurer()
    {
        // Starting stats for each character; the numbers match what InitializeDefaultSave writes
        // for the same save slot.
        this.gameObject.GetComponent<Characters_Ref>().Adventurer.Attack = 34;
        this.gameObject.GetComponent<Characters_Ref>().Adventurer.Armor = 23;
        this.gameObject.GetComponent<Characters_Ref>().Adventurer.AttackLvl = 1;
        this.gameObject.GetComponent<Characters_Ref>().Adventurer.ArmorLvl = 1;
        this.gameObject.GetComponent<Characters_Ref>().Adventurer.Level = 1;
        this.gameObject.GetComponent<Characters_Ref>().Adventurer.XP = 0;
        this.gameObject.GetComponent<Characters_Ref>().Adventurer.Max_Health = 200;
        this.gameObject.GetComponent<Characters_Ref>().Adventurer.Health = 200;
    }
    public void CreateDefault_GoldSeeker()
    {
        this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.Attack = 40;
        this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.Armor = 25;
        this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.AttackLvl = 1;
        this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.ArmorLvl = 1;
        this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.Level = 1;
        this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.XP = 0;
        this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.Max_Health = 150;
        this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.Health = 150;
    }
    public void CreateDefault_Jester()
    {
        this.gameObject.GetComponent<Characters_Ref>().Jester.Attack = 20;
        this.gameObject.GetComponent<Characters_Ref>().Jester.Armor = 35;
        this.gameObject.GetComponent<Characters_Ref>().Jester.AttackLvl = 1;
        this.gameObject.GetComponent<Characters_Ref>().Jester.ArmorLvl = 1;
        this.gameObject.GetComponent<Characters_Ref>().Jester.Level = 1;
        this.gameObject.GetComponent<Characters_Ref>().Jester.XP = 0;
        this.gameObject.GetComponent<Characters_Ref>().Jester.Max_Health = 175;
        this.gameObject.GetComponent<Characters_Ref>().Jester.Health = 175;
    }
    public void CreateDefault_Queen()
    {
        this.gameObject.GetComponent<Characters_Ref>().TheQueen.Attack = 20;
        this.gameObject.GetComponent<Characters_Ref>().TheQueen.Armor = 35;
        this.gameObject.GetComponent<Characters_Ref>().TheQueen.AttackLvl = 1;
        this.gameObject.GetComponent<Characters_Ref>().TheQueen.ArmorLvl = 1;
        this.gameObject.GetComponent<Characters_Ref>().TheQueen.Level = 1;
        this.gameObject.GetComponent<Characters_Ref>().TheQueen.XP = 0;
        this.gameObject.GetComponent<Characters_Ref>().TheQueen.Max_Health = 175;
        this.gameObject.GetComponent<Characters_Ref>().TheQueen.Health = 175;
    }
    public void DefaultSave() // If there's something wrong with my save function I can refer to this function
    {
        // Copies the current state into SaveManager fields and saves. Character arrays use 0
        // Adventurer, 1 Gold Seeker, 2 Queen, 3 Jester, the same order Start loads.
        SaveManager.Instance.GoldOutRun = Outloop_Gold;
        SaveManager.Instance.Ruby = Ruby;
        SaveManager.Instance.DungeonUnlocked = CurrentDungeon_Unlocked;
        SaveManager.Instance.Adventurer = true;
        SaveManager.Instance.GoldSeeker = Unlocked_Character[1];
        SaveManager.Instance.Queen = Unlocked_Character[2];
        SaveManager.Instance.Jester = Unlocked_Character[3];
        SaveManager.Instance.Tom = Unlocked_Character[4];
        SaveManager.Instance.XpBoost = XP_Boost_Active;
        SaveManager.Instance.LuckBoost = Luck_Boost_Active;
        SaveManager.Instance.GoldBoost = Gold_Boost_Active;
        SaveManager.Instance.ActiveCharacter = Active_Character().Name;
        SaveManager.Instance.CharacterAtk[0] = this.gameObject.GetComponent<Characters_Ref>().Adventurer.Attack;
        SaveManager.Instance.CharacterAtk[1] = this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.Attack;
        SaveManager.Instance.CharacterAtk[2] = this.gameObject.GetComponent<Characters_Ref>().TheQueen.Attack;
        SaveManager.Instance.CharacterAtk[3] = this.gameObject.GetComponent<Characters_Ref>().Jester.Attack;
        SaveManager.Instance.CharacterDef[0] = this.gameObject.GetComponent<Characters_Ref>().Adventurer.Armor;
        SaveManager.Instance.CharacterDef[1] = this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.Armor;
        SaveManager.Instance.CharacterDef[2] = this.gameObject.GetComponent<Characters_Ref>().TheQueen.Armor;
        SaveManager.Instance.CharacterDef[3] = this.gameObject.GetComponent<Characters_Ref>().Jester.Armor;
        SaveManager.Instance.CharacterXp[0] = this.gameObject.GetComponent<Characters_Ref>().Adventurer.XP;
        SaveManager.Instance.CharacterXp[1] = this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.XP;
        SaveManager.Instance.CharacterXp[2] = this.gameObject.GetComponent<Characters_Ref>().TheQueen.XP;
        SaveManager.Instance.CharacterXp[3] = this.gameObject.GetComponent<Characters_Ref>().Jester.XP;
        SaveManager.Instance.CharacterLvl[0] = this.gameObject.GetComponent<Characters_Ref>().Adventurer.Level;
        SaveManager.Instance.CharacterLvl[1] = this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.Level;
        SaveManager.Instance.CharacterLvl[2] = this.gameObject.GetComponent<Characters_Ref>().TheQueen.Level;
        SaveManager.Instance.CharacterLvl[3] = this.gameObject.GetComponent<Characters_Ref>().Jester.Level;
        SaveManager.Instance.CharacterAtkLevel[0] = this.gameObject.GetComponent<Characters_Ref>().Adventurer.AttackLvl;
        SaveManager.Instance.CharacterAtkLevel[1] = this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.AttackLvl;
        SaveManager.Instance.CharacterAtkLevel[2] = this.gameObject.GetComponent<Characters_Ref>().TheQueen.AttackLvl;
        SaveManager.Instance.CharacterAtkLevel[3] = this.gameObject.GetComponent<Characters_Ref>().Jester.AttackLvl;
        SaveManager.Instance.CharacterDefLevel[0] = this.gameObject.GetComponent<Characters_Ref>().Adventurer.ArmorLvl;
        SaveManager.Instance.CharacterDefLevel[1] = this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.ArmorLvl;
        SaveManager.Instance.CharacterDefLevel[2] = this.gameObject.GetComponent<Characters_Ref>().TheQueen.ArmorLvl;
        SaveManager.Instance.CharacterDefLevel[3] = this.gameObject.GetComponent<Characters_Ref>().Jester.ArmorLvl; // Save Default Stats after level up
        SaveManager.Instance.CharaMaxHp[0] = this.gameObject.GetComponent<Characters_Ref>().Adventurer.Max_Health;
        SaveManager.Instance.CharaMaxHp[1] = this.gameObject.GetComponent<Characters_Ref>().GoldSeeker.Max_Health;
        SaveManager.Instance.CharaMaxHp[2] = this.gameObject.GetComponent<Characters_Ref>().TheQueen.Max_Health;
        SaveManager.Instance.CharaMaxHp[3] = this.gameObject.GetComponent<Characters_Ref>().Jester.Max_Health;

        // Save for Player prefs when app closes
        SaveManager.Instance.TimeXPBoost = XP_Boost_timeleft.ToString("dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture); // as ConvertStringTime reads it
        // The fixed format puts each field at the character positions ConvertStringTime reads;
        // DefaultTime becomes "01/01/0001 00:00:00".
        SaveManager.Instance.TimeGoldBoost = Gold_Boost_timeleft.ToString("dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        SaveManager.Instance.TimeLuckBoost = Luck_Boost_timeleft.ToString("dd/MM/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        SaveManager.Instance.PositionInMap = Position_DungeonMap;
        SaveManager.Instance.Tom_Shards = Tom_Pieces;
        SaveManager.Instance.FirstGame = FirstGame;
        SaveManager.Instance.VolumeMusic = sliderMusicCurrentValue;
        SaveManager.Instance.VolumeSFX = sliderVFXCurrentValue;
        SaveManager.Instance.LifeStones = Amount_of_Life_stones;
        SaveManager.Instance.SaveData();
    }
    public void InitializeDefaultSave()
    {// Adventurer is already unlocked but I should still add it to Be save
        // First-launch values. FirstGame is stored as false, so the next load skips this path.
        SaveManager.Instance.GoldOutRun = 0;
        SaveManager.Instance.Ruby = 0;
        SaveManager.Instance.DungeonUnlocked = 0;
        SaveManager.Instance.Adventurer = true;
        SaveManager.Instance.GoldSeeker = false;
        SaveManager.Instance.Queen = false;
        SaveManager.Instance.Jester = false;
        SaveManager.Instance.Tom = false;
        SaveManager.Instance.XpBoost = false;
        SaveManager.Instance.LuckBoost = false;
        SaveManager.Instance.GoldBoost = false;
        SaveManager.Instance.ActiveCharacter = "Adventurer";
        SaveManager.Instance.CharacterAtk[0] = 34;
        SaveManager.Instance.CharacterAtk[1] = 40;
        SaveManager.Instance.CharacterAtk[2] = 20;
        SaveManager.Instance.CharacterAtk[3] = 20;
        SaveManager.Instance.CharacterDef[0] = 23;
        SaveManager.Instance.CharacterDef[1] = 25;
        SaveManager.Instance.CharacterDef[2] = 35;
        SaveManager.Instance.CharacterDef[3] = 35;
        SaveManager.Instance.CharacterXp[0] = 0;
        SaveManager.Instance.CharacterXp[1] = 0;
        SaveManager.Instance.CharacterXp[2] = 0;
        SaveManager.Instance.CharacterXp[3] = 0;
        SaveManager.Instance.CharacterLvl[0] = 1;
        SaveManager.Instance.CharacterLvl[1] = 1;
        SaveManager.Instance.CharacterLvl[2] = 1;
        SaveManager.Instance.CharacterLvl[3] = 1;
        SaveManager.Instance.CharacterAtkLevel[0] = 1;
        SaveManager.Instance.CharacterAtkLevel[1] = 1;
        SaveManager.Instance.CharacterAtkLevel[2] = 1;
        SaveManager.Instance.CharacterAtkLevel[3] = 1;
        SaveManager.Instance.CharacterDefLevel[0] = 1;
        SaveManager.Instance.CharacterDefLevel[1] = 1;
        SaveManager.Instance.CharacterDefLevel[2] = 1;
        SaveManager.Instance.CharacterDefLevel[3] = 1;
        SaveManager.Instance.CharaMaxHp[0] = 200;
        SaveManager.Instance.CharaMaxHp[1] = 150;
        SaveManager.Instance.CharaMaxHp[2] = 175;
        SaveManager.Instance.CharaMaxHp[3] = 175;
        // TIMER
        SaveManager.Instance.TimeXPBoost = ("01/01/0001-00:00:00");
        SaveManager.Instance.TimeGoldBoost = ("01/01/0001-00:00:00");
        SaveManager.Instance.TimeLuckBoost = ("01/01/0001-00:00:00");
        // POSMAP
        SaveManager.Instance.PositionInMap = 0f;
        SaveManager.Instance.Tom_Shards = 0;
        // First Game
        SaveManager.Instance.FirstGame = false;
        // Volume
        SaveManager.Instance.VolumeMusic = 0.5f;
        SaveManager.Instance.VolumeSFX = 0.5f;
        SaveManager.Instance.LifeStones = 0;
        SaveManager.Instance.SaveData();
    }
    // Time debug:
    DateTime ConvertStringTime(string EnterString)
    {
        // Reads fixed positions: day 0–1, month 3–4, year 6–9, hour 11–12, minute 14–15, second
        // 17–18; separators are skipped unchecked. A string shorter than 19 characters throws
        // IndexOutOfRangeException, and a non-digit throws FormatException from int.Parse.
        int Day = int.Parse(EnterString[0].ToString() + EnterString[1].ToString());
        int Month = int.Parse(EnterString[3].ToString() + EnterString[4].ToString());
        int Year = int.Parse(EnterString[6].ToString() + EnterString[7].ToString() + EnterString[8].ToString() + EnterString[9].ToString());
        int Hour = int.Parse(EnterString[11].ToString() + EnterString[12].ToString());
        int Minute = int.Parse(EnterString[14].ToString() + EnterString[15].ToString());
        int Seconds = int.Parse(EnterString[17].ToString() + EnterString[18].ToString());
        return new DateTime(Year, Month, Day, Hour, Minute, Seconds);
    }
    void Load_Boosts()
    {
        // Gold
        Gold_Boost_Active = SaveManager.Instance.LoadBoost(true, 0);
        // XP
        XP_Boost_Active = SaveManager.Instance.LoadBoost(true, 1);
        // Luck
        Luck_Boost_Active = SaveManager.Instance.LoadBoost(true, 2);
        // Boost flags load by index, 0 gold, 1 XP and 2 luck; the end times then parse from the
        // strings DefaultSave stores.
        XP_Boost_timeleft = ConvertStringTime(SaveManager.Instance.LoadXPBoostTime(""));
        Gold_Boost_timeleft = ConvertStringTime(SaveManager.Instance.LoadGoldBoostTime(""));
        Luck_Boost_timeleft = ConvertStringTime(SaveManager.Instance.LoadLuckBoostTime(""));
    }
    void Reset_Boosts()
    {
        XP_Boost_timeleft = DefaultTime;
        Gold_Boost_timeleft = DefaultTime;
        Luck_Boost_timeleft = DefaultTime;
    }
    public void ActivateOpenDungeon() // Select Dungeon and Activate
    {
        OpenDungeon.SetActive(true);
    }
    public void SellAllItems()
    {
        // Adds Soft_Price × count to run gold for each sellable stack, then empties the inventory
        // and puts bonfires back. Sales go through Update_InLoopGold, so with the gold boost on
        // each sale's rise is doubled: 3 items at 20 give 60, or 120 boosted.
        int Bonfires = 0;
        Items_Ref ItemsRef = this.gameObject.GetComponent<Items_Ref>();
        for (int i = 0; i < Share_Inventory().Count; i++)
        {
            if (ItemsRef.BerserkerPotion.Name == Share_Inventory()[i])
            {
                Update_InLoopGold((int)(Share_InLoop_Gold() + ItemsRef.BerserkerPotion.Soft_Price * int.Parse(Share_Inventory()[i - 1])));
            }
            else if (ItemsRef.Bomb.Name == Share_Inventory()[i])
            {
                Update_InLoopGold((int)(Share_InLoop_Gold() + ItemsRef.Bomb.Soft_Price * int.Parse(Share_Inventory()[i - 1])));
            }
            else if (ItemsRef.Bonfire.Name == Share_Inventory()[i])
            {
                Bonfires = int.Parse(Share_Inventory()[i - 1]);
            }
            else if (ItemsRef.ClearSightedPotion.Name == Share_Inventory()[i])
            {
                Update_InLoopGold((int)(Share_InLoop_Gold() + ItemsRef.ClearSightedPotion.Soft_Price * int.Parse(Share_Inventory()[i - 1])));
            }
            else if (ItemsRef.InvisiblityPotion.Name == Share_Inventory()[i])
            {
                Update_InLoopGold((int)(Share_InLoop_Gold() + ItemsRef.InvisiblityPotion.Soft_Price * int.Parse(Share_Inventory()[i - 1])));
            }
            else if (ItemsRef.Moms_Soup.Name == Share_Inventory()[i])
            {
                Update_InLoopGold((int)(Share_InLoop_Gold() + ItemsRef.Moms_Soup.Soft_Price * int.Parse(Share_Inventory()[i - 1])));
            }
            else if (ItemsRef.ValentineCake.Name == Share_Inventory()[i])
            {
                Update_InLoopGold((int)(Share_InLoop_Gold() + ItemsRef.ValentineCake.Soft_Price * int.Parse(Share_Inventory()[i - 1])));
            }
        }
        // Clearing through Remove_Item_From_List(99) also empties the visual slots before the
        // bonfires are re-added.
        Remove_Item_From_List(99);
        if (Bonfires > 0)
        {
            Add_Item_To_List(Bonfires, ItemsRef.Bonfire); // Keep bonfires inside inventory
        }
    }
    public void RemoveItemsLeft()
    {
        // Keeps only bonfires: their count is noted, the inventory is cleared, and they come back
        // as a fresh stack through Add_Item_To_List.
        int Bonfires = 0;
        Items_Ref ItemsRef = this.gameObject.GetComponent<Items_Ref>();
        if (Share_Inventory().Count > 2)
        {
            for (int i = 0; i < Share_Inventory().Count; i++)
            {
                if (ItemsRef.Bonfire.Name == Share_Inventory()[i])
                {
                    Bonfires = int.Parse(Share_Inventory()[i - 1]);
                }
            }
        }
        else if (Share_Inventory().Count == 2)
        {
            // With a single slot, its name at position 1 is checked directly and its count read
            // from position 0.
            if (Share_Inventory()[1] == ItemsRef.Bonfire.Name)
            {
                Bonfires = int.Parse(Share_Inventory()[0]);
            }
        }
        Remove_Item_From_List(99);
        if (Bonfires > 0)
        {
            Add_Item_To_List(Bonfires, ItemsRef.Bonfire); // Keep bonfires inside inventory
        }
    }

    public void StartTutorial()
    {
        // Sets InTutorial and opens the tutorial panel under the canvas, growing it from scale 0
        // to 1 over 0.3 seconds.
        InTutorial = true;
        GameObject Tuto = Instantiate(Tutorial_Prefab, transform);
        Tuto.transform.SetParent(Canvas_Ref.transform);
        Tuto.transform.localScale = new Vector3(0, 0, 0);
        Tuto.transform.localPosition = new Vector3(0, 0, 0);
        StartCoroutine(Scale_Item(Tuto, new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0.3f, 1f, false));
    }
}
