/*
 * Turns single-finger swipes into one-unit grid steps for the player object and resolves each
 * step. It casts a ray through the camera at the target cell's screen point and acts on the tag of
 * the collider it hits. Floors move the player, covers are lifted, and enemies start a coroutine
 * fight. Keys, doors, chests, items, shops and traps change state held in FloorManager. Tiles are
 * Dungeon children told apart by tag, material and z; cells near a revealed living enemy are
 * re-tagged "Locked" until Un_Lock_Tiles releases them. FloorManager's Alive flag gates input and
 * is cleared during fights and while the shop is open.
 */
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The AudioSource this requires is the one Start fetches; every sound in the class goes through
/// PlayOneShot on it, so overlapping clips do not cut each other off.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class TouchTiles : MonoBehaviour
{
    // ---------------------------- Sprites -----------------------//
    [HideInInspector] public Sprite Spikes_In;
    [HideInInspector] public Sprite Spikes_Out;
    [HideInInspector] public Sprite LockedDoor;
    [HideInInspector] public Sprite UnlockedDoor;

    // ---------------------------- All the possible gameobjects stored in dungeons -----------------------//
    [Header("Other stuff")]
    [Space(3)]
    public GameObject Ruby_Loot;
    /// <summary>
    /// Parent of every tile in the floor. Every scan in this class walks only its direct children.
    /// A cover sits at z 0 over its content at the same x and y, and a revealed enemy is pushed 0.2
    /// lower in z.
    /// </summary>
    public GameObject Dungeon;
    Color BaseColor;
    public Color HitColor;
    GameObject Player;
    /// <summary>
    /// Set by a key pickup and tested when swiping onto a "Door". Without it the door branch fails
    /// and no other branch matches, so that swipe does nothing.
    /// </summary>
    [HideInInspector] public bool FoundKey;
    /// <summary>
    /// Every combat wait is divided by this and it also becomes the animator speed. At 2, the
    /// Adventurer's 0.447 s round pause becomes about 0.22 s.
    /// </summary>
    [Range(0f, 3f)] [Header("Combat")] public float CombatSpeed = 1;
    /// <summary>
    /// StartPos and FingerDown carry one touch across frames: the start point is stored on Began,
    /// and FingerDown is cleared once a swipe fires or the finger lifts.
    /// </summary>
    Vector2 StartPos;
    bool FingerDown;
    public GameObject InGameShop;

    public FloorManager FloorMana_Ref;
    public Material UnlockedMatt;
    public Material LockedMatt;
    public GameObject FadeToblack;
    /// <summary>
    /// ShopOpen records that New_Shop_UI has already been instantiated, so later visits reuse the
    /// same shop object.
    /// </summary>
    bool ShopOpen;
    GameObject New_Shop_UI;


    // ---------------------------- All the Adventurer Slash -----------------------//
    public GameObject AdventurerSlash;
    public GameObject GoldSeekerSlash;
    public GameObject QueenSlash;
    public GameObject JesterSlash;
    AudioSource Audio;

    // ---------------------------- Audio checklist --------------------------//
    [Space(10)]
    [Header("Audio")]
    public AudioClip[] Walk;
    public AudioClip[] Attack;
    public AudioClip[] Hurt;
    public AudioClip PickItem;
    public AudioClip PickKey;
    public AudioClip PickMoney;
    public AudioClip PickRuby;
    public AudioClip OpenChest;
    public AudioClip OpenDoor;
    public AudioClip ShopGreet;
    public AudioClip[] Trap;

    // ---------------------------- Particle Effects -----------------------//
    public ParticleSystem BombParticle;
    public ParticleSystem InvisibilityParticle;

    //------------------------------ Camera - Screenshake --------------- //
    public CinemachineVirtualCamera CamCMV;
    /// <summary>
    /// CinemachineShake is the camera's noise component whose amplitude CameraShake animates.
    /// CurrentShake copies that amplitude every frame so BombDelay can start a shake from the
    /// current value.
    /// </summary>
    CinemachineBasicMultiChannelPerlin CinemachineShake;
    float ShakeAmount;
    public float CurrentShake;

    //------------------------------ Other script - References --------------- //
    public GameObject PlayerCharacter;

    // How many pixels the raycast should travel to be detected as a swipe
    int DistToDetect = 100;

    /// <summary>
    /// Runs before any Start, so FloorManager holds this reference before this object's StartGame
    /// lets input through.
    /// </summary>
    private void Awake()
    {
        FloorMana_Ref.TouchTiles_Ref = this;
    }
    private void Start()
    {
        // The player is this object itself, so moving it moves the character and the invisibility
        // effect parented to it.
        Player = gameObject;
        // With the default SetParent the world scale is kept, so the local scale is reset to 1 to
        // take the player's scale instead.
        InvisibilityParticle.transform.SetParent(Player.transform);
        InvisibilityParticle.transform.localScale = new Vector3(1, 1, 1);


        // Invisibility charges can exist before the floor begins, so the effect starts at once
        // when any remain.
        if (FloorMana_Ref.Share_Invisibility() > 0)
            InvisibilityParticle.Play();


        Audio = GetComponent<AudioSource>();



        // Swipes stay blocked until StartGame sets the flag back.
        FloorManager.instance.Alive = false;

        // Only this component's amplitude is touched later, by CameraShake and by Update reading
        // it into CurrentShake.
        CinemachineShake = CamCMV.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        CinemachineShake.m_AmplitudeGain = ShakeAmount;

        StartCoroutine(StartGame());
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the half-second grows if Time.timeScale is lowered.
    /// </summary>
    IEnumerator StartGame() // Pretty stupid, but I need the floor manager referenc, and it starts 1 frame later
    {
        yield return new WaitForSeconds(0.5f);
        FloorManager.instance.Alive = true;
    }


    /// <summary>
    /// Allows at most one step per touch. Once a swipe fires, FingerDown is false, and a new Began
    /// phase is needed before another step.
    /// </summary>
    void Update()
    {
        #region PhoneControls

        // S Tiles - When I put them as a global variable, it get buggy, even though it shouldn't
        Vector2 Up_Tile = new Vector2(Player.transform.position.x, Player.transform.position.y + 1);
        // Neighbours are one world unit away, so the grid spacing is 1. They are recomputed each
        // frame from the player's current position.
        Vector2 Right_Tile = new Vector2(Player.transform.position.x + 1, Player.transform.position.y);
        Vector2 Down_Tile = new Vector2(Player.transform.position.x, Player.transform.position.y - 1);
        Vector2 Left_Tile = new Vector2(Player.transform.position.x - 1, Player.transform.position.y);

        CurrentShake = CinemachineShake.m_AmplitudeGain;
        //Phone Controls
        if (FloorMana_Ref.Alive == true)
        {
            // Only the first touch is read. A second finger neither starts nor cancels a swipe.
            if (FingerDown == false && Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
            {
                StartPos = Input.touches[0].position;
                FingerDown = true;
            }


            if (FingerDown == true && Input.touchCount > 0) // Vertical Swipes here
            {
                // Vertical checks come first, so a diagonal drag goes vertical. From (500,800) to
                // (620,910), y rose 110 ≥ 100, so Up fires even though x rose 120.
                if (Input.touches[0].position.y >= StartPos.y + DistToDetect)
                {
                    Swipe(Up_Tile);
                    FingerDown = false;
                }
                else if (Input.touches[0].position.y <= StartPos.y - DistToDetect)
                {
                    Swipe(Down_Tile);
                    FingerDown = false;
                }

                // Horizontal Swipes here, when the swipe was not vertical
                else if (Input.touches[0].position.x >= StartPos.x + DistToDetect)
                {
                    // Only horizontal swipes turn the character; vertical steps keep the facing it
                    // already has.
                    InitializePlayer.instance.LookRight();
                    Swipe(Right_Tile);
                    FingerDown = false;
                }
                else if (Input.touches[0].position.x <= StartPos.x - DistToDetect)
                {
                    InitializePlayer.instance.LookLeft();
                    Swipe(Left_Tile);
                    FingerDown = false;
                }
            }


            // Lifting the finger before either axis reaches the threshold cancels the gesture
            // without a step.
            if (FingerDown == true && Input.touchCount == 0)
            {
                FingerDown = false;
            }
        }
        #endregion

    }


    /// <summary>
    /// Physics2D.GetRayIntersection returns the hit nearest the ray origin, so whichever object
    /// lies on top at the target cell decides the action. Public, so a caller can pass any cell,
    /// not only a neighbour.
    /// </summary>
    public void Swipe(Vector2 Tile)
    {
        #region Raycasting !

        //Logic behind checking out if the raycast has hit !
        RaycastHit2D hitData = Physics2D.GetRayIntersection
            (Camera.main.ScreenPointToRay
                (Camera.main.WorldToScreenPoint(Tile)));


        // A miss means nothing is at that cell, so nothing happens.
        if (hitData) //If what's above the tile isn't empty
        {
            // Swiping into a cover lifts it. Each lifted cover costs one invisibility charge while
            // charges remain, and the effect stops at the last one.
            if (hitData.transform.gameObject.tag == "Uncover")
            {
                if (FloorMana_Ref.Share_Invisibility() > 0)
                {
                    FloorMana_Ref.Update_Invisibility(FloorMana_Ref.Share_Invisibility() - 1);

                    if (FloorMana_Ref.Share_Invisibility() == 0)
                    {
                        InvisibilityParticle.Stop();
                    }
                }


                // The cover is hidden before the second ray so that this ray reaches what lay
                // under it.
                hitData.transform.gameObject.SetActive(false);
                RaycastHit2D hitData2 = Physics2D.GetRayIntersection
                    (Camera.main.ScreenPointToRay
                        (Camera.main.WorldToScreenPoint(Tile)));

                // Only a floor under the cover moves the player. Anything else is revealed while
                // the player stays put.
                if (hitData2.transform.gameObject.tag == "Floor")
                {
                    MoveToLocation(hitData2);
                }

                // A newly revealed enemy locks the covers around it.
                if (hitData2.transform.gameObject.tag == "Enemy")
                {

                    Un_Lock_Tiles(false, hitData2.transform);
                    // Pushing the enemy off z 0 keeps it from being taken for a cover by
                    // Reveal_KeyDoor, Reveal_Shop and BombDelay, which match z exactly 0.
                    hitData2.transform.gameObject.transform.position -= new Vector3(0, 0, 0.2f);
                }
            }
            else
            {
                if (hitData.transform.gameObject.tag == "Floor")
                {
                    MoveToLocation(hitData);
                }

                else if (hitData.transform.gameObject.tag == "Enemy")
                {
                    // Without invisibility the player fights. With it the player steps onto the
                    // enemy's cell and no fight starts.
                    if (FloorMana_Ref.Share_Invisibility() == 0) // Normal attack
                    {
                        StartCoroutine(HitEnemyCorouVersion2(hitData));

                        // The int overload of Random.Range excludes its upper bound, so the index
                        // stays inside Attack.
                        int rand = Random.Range(0, Attack.Length);
                        Audio.PlayOneShot(Attack[rand]);
                    }
                    else // Invisibility
                    {
                        MoveToLocation(hitData);
                    }
                }

                else if (hitData.transform.gameObject.tag == "Key")
                {
                    // The key's tile is hidden before the move, and the door found by ReturnDoor
                    // shows the unlocked sprite from then on.
                    hitData.transform.gameObject.SetActive(false);
                    MoveToLocation(hitData);
                    FoundKey = true;
                    ReturnDoor().GetComponent<SpriteRenderer>().sprite = UnlockedDoor;
                    Audio.PlayOneShot(PickKey);
                }

                else if (hitData.transform.gameObject.tag == "Door" && FoundKey == true)
                {
                    Audio.PlayOneShot(OpenDoor);
                    hitData.transform.gameObject.SetActive(false);
                    MoveToLocation(hitData);
                    // The floor always ends here; the dungeon ends only on its last floor.
                    // Dungeons 5–7 end on floor 7, dungeons 10–12 on floor 15, and dungeon 20 and
                    // up on floor 20.
                    FloorManager.instance.EndOfFloor();

                    if (FloorManager.instance.ShareCurrentDungeon() < 5)
                    {
                        if (FloorManager.CurrentFloor == 5)
                        { FloorMana_Ref.EndofDungeon(); }
                    }
                    else if (FloorManager.instance.ShareCurrentDungeon() < 8 && FloorManager.instance.ShareCurrentDungeon() >= 5)
                    {
                        if (FloorManager.CurrentFloor == 7)
                        { FloorMana_Ref.EndofDungeon(); }
                    }

                    else if (FloorManager.instance.ShareCurrentDungeon() < 10 && FloorManager.instance.ShareCurrentDungeon() >= 8)
                    {
                        if (FloorManager.CurrentFloor == 10)
                        { FloorMana_Ref.EndofDungeon(); }
                    }

                    else if (FloorManager.instance.ShareCurrentDungeon() < 13 && FloorManager.instance.ShareCurrentDungeon() >= 10)
                    {
                        if (FloorManager.CurrentFloor == 15)
                        { FloorMana_Ref.EndofDungeon(); }
                    }

                    else if (FloorManager.instance.ShareCurrentDungeon() < 20 && FloorManager.instance.ShareCurrentDungeon() >= 13)
                    {
                        if (FloorManager.CurrentFloor == 17)
                        { FloorMana_Ref.EndofDungeon(); }
                    }

                    else if (FloorManager.instance.ShareCurrentDungeon() >= 20)
                    {
                        if (FloorManager.CurrentFloor == 20)
                        { FloorMana_Ref.EndofDungeon(); }
                    }
                }

                else if (hitData.transform.gameObject.tag == "Chest")
                {
                    Audio.PlayOneShot(OpenChest);
                    // The chest's own component picks the loot, told whether the Midas curse is
                    // active. The loot spawns on the chest's cell and the player does not move.
                    Instantiate(hitData.transform.GetComponent<InitializeChest>().ReturnLoot(FloorMana_Ref.Share_Midas_Curse_Active()), hitData.transform.gameObject.transform.position, hitData.transform.gameObject.transform.rotation);
                    hitData.transform.gameObject.SetActive(false);

                }

                else if (hitData.transform.gameObject.tag == "Item")
                {
                    //If it's money 
                    if (hitData.transform.gameObject.GetComponent<Items_Display_InDungeon>().item.Code == "Money")
                    {
                        Audio.PlayOneShot(PickMoney);
                        if (FloorManager.instance.ShareGold_Boost())
                        {
                            // Gold gain is 60 × the gold-card boost, and × 1.2 more with the gold
                            // boost. The sum is truncated to int: with a boost of 1.5 and the gold
                            // boost on, 60 × 1.5 × 1.2 = 108 is added.
                            FloorMana_Ref.Update_InLoopGold((int)(FloorMana_Ref.Share_InLoop_Gold() + 60 * FloorMana_Ref.Share_GoldCard_Boost() * 1.2f));
                        }
                        else
                        {
                            FloorMana_Ref.Update_InLoopGold((int)(FloorMana_Ref.Share_InLoop_Gold() + 60 * FloorMana_Ref.Share_GoldCard_Boost()));
                        }

                        hitData.transform.gameObject.SetActive(false);
                        MoveToLocation(hitData);
                    }

                    // Else, it's Rubies
                    else if (hitData.transform.gameObject.GetComponent<Items_Display_InDungeon>().item.Code == "Ruby")
                    {
                        Audio.PlayOneShot(PickRuby);
                        // Rubies rise by 10 and are copied straight into SaveManager.
                        FloorMana_Ref.Update_Gold_or_Ruby(false, FloorMana_Ref.ShareGold_or_Ruby(false) + 10);
                        SaveManager.Instance.Ruby = FloorManager.instance.ShareGold_or_Ruby(false);
                        hitData.transform.gameObject.SetActive(false);
                        MoveToLocation(hitData);
                    }

                    // if its an Item
                    else
                    {
                        Audio.PlayOneShot(PickItem);
                        // Making sure there is at least an empty slot in the inventory
                        if (FloorMana_Ref.Share_Inventory().Count < 8)
                        {
                            FloorMana_Ref.Add_Item_To_List(1, hitData.transform.gameObject.GetComponent<Items_Display_InDungeon>().item);
                            hitData.transform.gameObject.SetActive(false);
                            MoveToLocation(hitData);
                        }
                        else
                        {
                            bool Deja_Pickup = false;
                            foreach (string name in FloorMana_Ref.Share_Inventory())
                            {
                                if (name == hitData.transform.gameObject.GetComponent<Items_Display_InDungeon>().item.Name)
                                {
                                    Deja_Pickup = true;
                                }
                            }
                            if (Deja_Pickup)
                            {
                                FloorMana_Ref.Add_Item_To_List(1, hitData.transform.gameObject.GetComponent<Items_Display_InDungeon>().item);
                                hitData.transform.gameObject.SetActive(false);
                                MoveToLocation(hitData);
                            }

                        }
                    }
                }

                else if (hitData.transform.gameObject.tag == "Bomb")
                {
                    hitData.transform.gameObject.SetActive(false);
                    MoveToLocation(hitData);
                }

                else if (hitData.transform.gameObject.tag == "Shop")
                {
                    // The greeting plays on every visit. Only the first visit instantiates the
                    // shop UI, and later ones reuse it.
                    Audio.PlayOneShot(ShopGreet);
                    if (ShopOpen == false)
                    {
                        OpenShop(false);
                        ShopOpen = true;
                    }
                    else
                    {
                        OpenShop(true);
                    }

                    // Input stays blocked while the shop is shown; nothing in this class sets
                    // Alive back after a shop visit.
                    FloorMana_Ref.Alive = false;
                    MoveToLocation(hitData);

                }

                else if (hitData.transform.gameObject.CompareTag("Locked"))
                {
                    // If you're invisible, you get gliss on over danger
                    if (FloorMana_Ref.Share_Invisibility() > 0)
                    {
                        hitData.transform.gameObject.SetActive(false);
                        MoveToLocation(hitData);
                    }
                    else // NOT Invisible !
                    {
                        // Player will get hit for every damage dealing enemy that is alive and revealed in a 1 grid tile radius
                        foreach (Transform DungeonTile in Dungeon.transform)
                        {
                            // Each revealed live enemy within range hurts separately, and only
                            // when its damage beats armor. Damage 12 against armor 5 costs 7, so
                            // two such enemies cost 14. The cover stays in place and the player
                            // moves onto it.
                            if (DungeonTile.CompareTag("Enemy"))
                            {
                                if (CheckifInrange(hitData.transform, DungeonTile.transform))
                                {
                                    if (EnemyIsRevealed(DungeonTile))
                                    {
                                        if ((DungeonTile.transform.gameObject.GetComponent<InitializeEnemy>().enemy.Damage - FloorMana_Ref.Active_Character().Armor) > 0)
                                        {
                                            FloorMana_Ref.Active_Character().Health -= (DungeonTile.transform.gameObject.GetComponent<InitializeEnemy>().enemy.Damage - FloorMana_Ref.Active_Character().Armor);
                                            StartCoroutine(ChangePlayerColor());
                                        }
                                    }
                                }
                            }
                        }
                        MoveToLocation(hitData);
                    }

                }

                else if (hitData.transform.gameObject.CompareTag("Trap"))
                {
                    // if you are Nimble, you are immune to traps
                    if (FloorMana_Ref.Share_Invisibility() > 0)
                    {
                        MoveToLocation(hitData);
                        StartCoroutine(ActivateTrap(hitData.transform.gameObject, false, Player.GetComponent<InitializePlayer>()));
                    }
                    else
                    {
                        MoveToLocation(hitData);

                        if (FloorMana_Ref.Shield_of_Xaaj)
                        {
                            FloorMana_Ref.Shield_of_Xaaj = false;
                            StartCoroutine(ActivateTrap(hitData.transform.gameObject, false, Player.GetComponent<InitializePlayer>()));
                        }
                        else
                        {
                            FloorMana_Ref.Active_Character().Health -= 15;
                            StartCoroutine(ActivateTrap(hitData.transform.gameObject, true, Player.GetComponent<InitializePlayer>()));
                        }
                    }

                }
            }
        }
        #endregion
    }

    // This function will, when it's called, move the player to the location of the tile you swypted/clicked on !
    void MoveToLocation(RaycastHit2D hitData)
    {
        // The move goes to the hit collider's x and y, with z forced to 0 whatever the tile's own
        // z.
        Player.transform.position = new Vector3
                            (hitData.collider.gameObject.transform.position.x,
                             hitData.collider.gameObject.transform.position.y, 0);
        int rand = Random.Range(0, Walk.Length);
        Audio.PlayOneShot(Walk[rand]);

    }

    /// <summary>
    /// Runs one whole fight with input blocked. An execute roll or a flee roll can end it at once.
    /// Otherwise rounds repeat until the enemy or the player reaches 0. Each round has an optional
    /// opening strike (first round only), a possible extra strike, the main strike, and the enemy's
    /// reply if it survives.
    /// </summary>
    IEnumerator HitEnemyCorouVersion2(RaycastHit2D HitData)
    {
        FloorManager.instance.Alive = false;
        InitializePlayer player = Player.GetComponentInChildren<InitializePlayer>();
        InitializeEnemy enemyhit = HitData.transform.gameObject.GetComponent<InitializeEnemy>();
        bool DoOnce = true;

        // Random.Range(1, 101) yields 1 to 100, so ≥ 93 gives an 8% chance. The execute sets HP to
        // 0, so the loop below never runs.
        if (FloorManager.instance.Share_Decree_Execute() && Random.Range(1, 101) >= 93)
        {
            StartCoroutine(Strike_Enemy(player, enemyhit, 0));
            CheckIfEnemyKilled(enemyhit, player, true, false);
        }

        // Flee first, if unsuccessful, normal/multihit attack
        if (FloorMana_Ref.Share_Flee_Active() > 0 && (enemyhit.enemy.HP > 0 && Random.Range(1, 101) <= FloorMana_Ref.Share_Flee_Active()))
        {
            StartCoroutine(Strike_Enemy(player, enemyhit, 0));
            CheckIfEnemyKilled(enemyhit, player, false, true);
        }

        // Normal/Multihit attack ...
        while (enemyhit.enemy.HP > 0 && FloorManager.instance.Active_Character().Health > 0)
        {
            // DoOnce limits the opening strike to the first round. It uses half damage: Attack 20
            // plus bonus 5 gives (int)12.5 = 12, and the round then waits one animation delay.
            if (FloorMana_Ref.Share_DoubleStarter() && DoOnce && enemyhit.enemy.HP > 0)
            {
                int DmgDealt = (int)((FloorMana_Ref.Active_Character().Attack + FloorMana_Ref.Share_BonusAttackGold()) * 0.5f);
                StartCoroutine(Strike_Enemy(player, enemyhit, DmgDealt));
                DoOnce = false;
                yield return new WaitForSeconds(DetermineAnimationDelay() / CombatSpeed);
            }

            // The extra strike is not awaited, so it runs alongside the main strike at 80% damage:
            // 25 becomes 20.
            if (Random.Range(1, 101) <= FloorMana_Ref.Share_DoubleAttack_Chance())
            {
                int DmgDealt = (int)((FloorMana_Ref.Active_Character().Attack + FloorMana_Ref.Share_BonusAttackGold()) * 0.8f);
                StartCoroutine(Strike_Enemy(player, enemyhit, DmgDealt));
            }

            // Regular attack if the player isnt dead

            int AttackDamage = (FloorMana_Ref.Active_Character().Attack + FloorMana_Ref.Share_BonusAttackGold());
            // Strike_Enemy lowers HP only after its wind-up, and this wait covers that time before
            // HP is checked below.
            StartCoroutine(Strike_Enemy(player, enemyhit, AttackDamage));
            yield return new WaitForSeconds(DetermineAnimationDelay() / CombatSpeed);
            // After the attack, the enemy can kill you if it still has HP

            if (enemyhit.enemy.HP > 0)
            {
                // Each broken bat takes 10 off the enemy's damage before armor. Damage 30, one bat
                // and armor 5 leaves 20 > 5, so the player loses 15.
                if (FloorMana_Ref.Share_BrokenBats() > 0)
                {
                    // A pending protection charm absorbs one reply whole and is used up.
                    if (FloorMana_Ref.Protection_Charm)
                    {
                        FloorMana_Ref.Protection_Charm = false;
                    }
                    else
                    {
                        // The hit lands only when the roll exceeds the dodge chance: a dodge of 20
                        // leaves an 80% chance to be hit.
                        if (Random.Range(1, 101) > FloorMana_Ref.Share_Dodge_Probability())
                        {
                            enemyhit.gameObject.GetComponent<InitializeEnemy>().AttackPlayer(true);
                            // Child 1 holds the enemy's animated art; ChangeColor and
                            // ChangeColorEnemy use the same child.
                            enemyhit.transform.GetChild(1).GetComponent<Animator>().speed = CombatSpeed;
                            yield return new WaitForSeconds(0.7f / CombatSpeed);
                            if (enemyhit.enemy.Damage - FloorMana_Ref.Share_BrokenBats() * 10 > FloorMana_Ref.Active_Character().Armor)
                            {
                                StartCoroutine(ChangePlayerColor());
                                FloorMana_Ref.Active_Character().Health -= (enemyhit.enemy.Damage - FloorMana_Ref.Share_BrokenBats() * 10 - FloorMana_Ref.Active_Character().Armor);
                            }
                        }

                    }
                }
                else
                {
                    if (FloorMana_Ref.Protection_Charm)
                    {
                        FloorMana_Ref.Protection_Charm = false;
                    }
                    else
                    {
                        if (Random.Range(1, 101) > FloorMana_Ref.Share_Dodge_Probability())
                        {
                            enemyhit.gameObject.GetComponent<InitializeEnemy>().AttackPlayer(true);
                            enemyhit.transform.GetChild(1).GetComponent<Animator>().speed = CombatSpeed;
                            yield return new WaitForSeconds(0.7f / CombatSpeed);
                            if (enemyhit.enemy.Damage > FloorMana_Ref.Active_Character().Armor)
                            {
                                StartCoroutine(ChangePlayerColor());
                                FloorMana_Ref.Active_Character().Health -= (enemyhit.enemy.Damage - FloorMana_Ref.Active_Character().Armor);
                            }
                        }

                    }
                }

                // Sets the animations back to idle also if the player is dead
                if (enemyhit != null)
                {
                    // Gives the enemy's attack animation time to play before it returns to idle,
                    // even after a killing blow to the player.
                    yield return new WaitForSeconds(0.467f / CombatSpeed);
                    enemyhit.gameObject.GetComponent<InitializeEnemy>().AttackPlayer(false);
                }
            }
            else // The player got a kill
            {
                // The kill pays out here. HP is now 0, so the loop ends.
                CheckIfEnemyKilled(enemyhit, player, false, false);
            }
        } // End of while 
        // Input comes back however the fight ended, including when the player's Health reached 0.
        FloorManager.instance.Alive = true;
    }

    /// <summary>
    /// Clamps at zero: HP 5 hit for 8 becomes 0, not -3.
    /// </summary>
    void DealDmgToEnemy(InitializeEnemy Enemy, int Amount_of_Dmg)
    {
        if (Enemy.enemy.HP - Amount_of_Dmg < 0)
        {
            Enemy.enemy.HP = 0;
        }
        else
        {
            Enemy.enemy.HP -= Amount_of_Dmg;
        }
    }

    /// <summary>
    /// Pays gold and XP for an execute, a flee, or a normal kill at HP ≤ 0; only the normal kill
    /// adds Bloody Axe healing and a Knight order roll. Each kill path moves the enemy 0.2 lower in
    /// z, unlocks its cells and calls Die. Every call, kill or not, writes the active character's
    /// XP to SaveManager and saves.
    /// </summary>
    void CheckIfEnemyKilled(InitializeEnemy enemy, InitializePlayer player, bool Executed, bool Fled)
    {
        if (Executed) // Enemmy is executed
        {
            enemy.enemy.HP = 0;
            player.GainGold();

            // Kill XP is (2 × dungeon + 20) × the killing-XP factor, and × 1.5 with the XP boost.
            // In dungeon 5 with a factor of 1 that is 30, or 45 boosted.
            if (FloorManager.instance.ShareXP_Boost()) FloorMana_Ref.Update_XP((int)(((2 * FloorManager.instance.ShareCurrentDungeon()) + 20) * FloorMana_Ref.Share_Killing_XP() * 1.5f));
            else FloorMana_Ref.Update_XP((int)(((2 * FloorManager.instance.ShareCurrentDungeon()) + 20) * FloorMana_Ref.Share_Killing_XP()));

            enemy.gameObject.transform.position += new Vector3(0, 0, -0.2f);
            // Un_Lock_Tiles runs while the enemy is still in place, so the cells around it are
            // found before Die.
            Un_Lock_Tiles(true, enemy.gameObject.transform);
            enemy.Die();
        }
        else if (Fled) // Enemmy is fled
        {
            enemy.enemy.HP = 0;
            player.GainGold();

            if (FloorManager.instance.ShareXP_Boost()) FloorMana_Ref.Update_XP((int)(((2 * FloorManager.instance.ShareCurrentDungeon()) + 20) * FloorMana_Ref.Share_Killing_XP() * 1.5f));
            else FloorMana_Ref.Update_XP((int)(((2 * FloorManager.instance.ShareCurrentDungeon()) + 20) * FloorMana_Ref.Share_Killing_XP()));

            enemy.gameObject.transform.position += new Vector3(0, 0, -0.2f);
            Un_Lock_Tiles(true, enemy.gameObject.transform);
            enemy.Die();
        }
        else if (enemy.enemy.HP <= 0) // The enemy has died normally
        {
            player.GainGold();

            if (FloorManager.instance.ShareXP_Boost()) FloorMana_Ref.Update_XP((int)(((2 * FloorManager.instance.ShareCurrentDungeon()) + 20) * FloorMana_Ref.Share_Killing_XP() * 1.5f));
            else FloorMana_Ref.Update_XP((int)(((2 * FloorManager.instance.ShareCurrentDungeon()) + 20) * FloorMana_Ref.Share_Killing_XP()));


            // Heals factor × (7 × dungeon + 100), capped at Max_Health. With a factor of 0.1 in
            // dungeon 10 the heal is 17; at 90 of 100 health, 107 is not below 100, so health is
            // set to 100.
            if (FloorMana_Ref.Share_Bloody_AxeHealing() > 0) // Bloody Axe Episode
            {
                if (FloorMana_Ref.Active_Character().Health + (int)(FloorMana_Ref.Share_Bloody_AxeHealing() * ((7 * FloorManager.instance.ShareCurrentDungeon()) + 100)) < FloorMana_Ref.Active_Character().Max_Health)
                {
                    FloorMana_Ref.Active_Character().Health += (int)(FloorMana_Ref.Share_Bloody_AxeHealing() * ((7 * FloorManager.instance.ShareCurrentDungeon()) + 100));
                }
                else
                {
                    FloorMana_Ref.Active_Character().Health = FloorMana_Ref.Active_Character().Max_Health;
                }
            }

            // Like the other rolls, the Knight value reads as a percent chance of adding one
            // Knight order.
            if (Random.Range(1, 101) <= FloorMana_Ref.Share_Knights_Ready())
            {
                FloorMana_Ref.Add_To_KnightOrder();
            }

            enemy.gameObject.transform.position += new Vector3(0, 0, -0.2f);
            Un_Lock_Tiles(true, enemy.gameObject.transform);
            enemy.Die();
        }

        // Save Xp at every kill
        if (FloorManager.instance.Active_Character().Name == "Adventurer")
        {
            SaveManager.Instance.CharacterXp[0] = FloorManager.instance.Active_Character().XP;
        }
        else if (FloorManager.instance.Active_Character().Name == "Gold Seeker")
        {
            SaveManager.Instance.CharacterXp[1] = FloorManager.instance.Active_Character().XP;
        }
        else if (FloorManager.instance.Active_Character().Name == "Queen")
        {
            SaveManager.Instance.CharacterXp[2] = FloorManager.instance.Active_Character().XP;
        }
        else if (FloorManager.instance.Active_Character().Name == "Jester")
        {
            SaveManager.Instance.CharacterXp[3] = FloorManager.instance.Active_Character().XP;
        }

        SaveManager.Instance.SaveData();
    }

    /// <summary>
    /// Only a living enemy flashes. Its art turns red for 0.1 s (scaled by CombatSpeed) and then
    /// gets the tint that matches its art child's name, or white for any other name.
    /// </summary>
    IEnumerator ChangeColor(SpriteRenderer Artwork, InitializeEnemy enemy, InitializePlayer player)
    {
        if (enemy.enemy.HP > 0)
        {
            ChangeColorEnemy(enemy.transform.GetChild(1).gameObject, Color.red);
            yield return new WaitForSeconds(0.1f / CombatSpeed);

            if (enemy.transform.GetChild(1).name.Contains("Enemy_Blue"))
            {
                ChangeColorEnemy(enemy.transform.GetChild(1).gameObject, new Color(134f / 255f, 205 / 255f, 248 / 255f));
            }
            else if (enemy.transform.GetChild(1).name.Contains("Enemy_Green"))
            {
                ChangeColorEnemy(enemy.transform.GetChild(1).gameObject, new Color(126 / 255f, 221 / 255f, 142 / 255f));
            }
            else if (enemy.transform.GetChild(1).name.Contains("Enemy_Grey"))
            {
                ChangeColorEnemy(enemy.transform.GetChild(1).gameObject, new Color(154 / 255f, 154 / 255f, 154 / 255f));
            }
            else
            {
                ChangeColorEnemy(enemy.transform.GetChild(1).gameObject, Color.white);
            }
            if (enemy.enemy.HP > 0) CheckIfEnemyKilled(enemy, player, false, false); // a kill meanwhile is counted by the attack or bomb that made it
            yield return null;
        }
    }

    /// <summary>
    /// Tints PlayerCharacter, which is a separate field from Player. The 0.2 s wait is not scaled
    /// by CombatSpeed.
    /// </summary>
    IEnumerator ChangePlayerColor()
    {
        PlayerCharacter.GetComponent<InitializePlayer>().ChangeColor(Color.red);
        int rand = Random.Range(0, Hurt.Length);
        Audio.PlayOneShot(Hurt[rand]);
        yield return new WaitForSeconds(0.2f);
        PlayerCharacter.GetComponent<InitializePlayer>().ChangeColor(Color.white);
        yield return null;
    }

    /// <summary>
    /// Chooses one tile type that still has a tile under an "Uncover" cover and lifts every
    /// "Uncover" or "Locked" cover over tiles of that type. Revealed enemies also lock their
    /// neighbours and move down in z.
    /// </summary>
    public void Reveal_Random_Type_Tile()
    {
        List<string> TileTags = new List<string>();

        // We first check if a tag is already activated
        bool AllKeyRevealed = AreRevealed("Key");
        bool AllDoorRevealed = AreRevealed("Door");
        bool AllChestRevealed = AreRevealed("Chest");
        bool AllEnemyRevealed = AreRevealed("Enemy");
        bool AllTrapRevealed = AreRevealed("Trap");
        bool AllShopRevealed = AreRevealed("Shop");

        // We add only the ones that arent already revealed to the potential choices
        if (AllKeyRevealed == false) TileTags.Add("Key");
        if (AllDoorRevealed == false) TileTags.Add("Door");
        if (AllChestRevealed == false) TileTags.Add("Chest");
        if (AllEnemyRevealed == false) TileTags.Add("Enemy");
        if (AllTrapRevealed == false) TileTags.Add("Trap");
        if (AllShopRevealed == false) TileTags.Add("Shop");


        // If multiple of theses type are still free, we pick randomly ... Of course
        if (TileTags.Count > 0)
        {
            // The type is drawn once before the loop, so all tiles of that one type are handled in
            // this call.
            int Rand = Random.Range(0, TileTags.Count);
            foreach (Transform Tile in Dungeon.transform)
            {
                if (Tile.gameObject.CompareTag(TileTags[Rand]))
                {
                    RaycastHit2D hitData = Physics2D.GetRayIntersection
                                (Camera.main.ScreenPointToRay
                                    (Camera.main.WorldToScreenPoint(Tile.position)));
                    // The ray at each tile's cell hits its cover if one is still there. A tile
                    // already showing hits itself, matches neither tag and is left alone.
                    if (hitData.transform.gameObject.CompareTag("Uncover") || hitData.transform.gameObject.CompareTag("Locked"))
                    {
                        hitData.transform.gameObject.SetActive(false);
                        if (TileTags[Rand] == "Enemy")
                        {
                            Un_Lock_Tiles(false, hitData.transform);
                            Tile.position -= new Vector3(0, 0, 0.2f);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only an "Uncover" cover counts as hiding, so a tile under a "Locked" cover counts as
    /// revealed. Returns true when no child has the tag at all.
    /// </summary>
    public bool AreRevealed(string Type)
    {
        bool AllRevealed = true;

        foreach (Transform Tile in Dungeon.transform)
        {
            if (Tile.gameObject.CompareTag(Type))
            {
                RaycastHit2D hitData = Physics2D.GetRayIntersection
                            (Camera.main.ScreenPointToRay
                                (Camera.main.WorldToScreenPoint(Tile.position)));

                if (hitData.transform.gameObject.CompareTag("Uncover"))
                {
                    AllRevealed = false;
                }
            }
        }
        return AllRevealed;
    }

    /// <summary>
    /// A coin flip picks the key or the door. Each active cover at the same x and y, with z exactly
    /// 0, is then hidden on its own 50% roll.
    /// </summary>
    public void Reveal_KeyDoor()
    {
        string Tag = "";
        if (Random.Range(0, 2) == 1)
        {
            Tag = "Key";
        }
        else
        {
            Tag = "Door";
        }

        // First we get the Tag !
        for (int i = 0; i < Dungeon.transform.childCount; i++)
        {
            if (Dungeon.transform.GetChild(i).CompareTag(Tag))
            {
                for (int ii = 0; ii < Dungeon.transform.childCount; ii++)
                {
                    // Than we disable randomly tiles that are covering the key/door
                    if (Dungeon.transform.GetChild(i).transform.position.x == Dungeon.transform.GetChild(ii).transform.position.x)
                        if (Dungeon.transform.GetChild(i).transform.position.y == Dungeon.transform.GetChild(ii).transform.position.y)
                            if ((Dungeon.transform.GetChild(ii).transform.position.z == 0))
                                if (Random.Range(0, 2) == 1)
                                {
                                    Dungeon.transform.GetChild(ii).gameObject.SetActive(false);
                                }

                }
            }
        }
    }

    /// <summary>
    /// Works like Reveal_KeyDoor for the shop tag, but it hides every matching cover with no roll.
    /// </summary>
    public void Reveal_Shop()
    {
        // It uncovers the shop completely
        // First we get the Tag !
        for (int i = 0; i < Dungeon.transform.childCount; i++)
        {
            if (Dungeon.transform.GetChild(i).CompareTag("Shop"))
            {
                for (int ii = 0; ii < Dungeon.transform.childCount; ii++)
                {
                    // Than we disable the tiles that are covering the shop
                    if (Dungeon.transform.GetChild(i).transform.position.x == Dungeon.transform.GetChild(ii).transform.position.x)
                        if (Dungeon.transform.GetChild(i).transform.position.y == Dungeon.transform.GetChild(ii).transform.position.y)
                            if ((Dungeon.transform.GetChild(ii).transform.position.z == 0))
                            {
                                Dungeon.transform.GetChild(ii).gameObject.SetActive(false);
                            }
                }
            }
        }
    }

    /// <summary>
    /// The effect spawns at the player's position, 0.1 lower in z, and the damage lands 1.4 s later
    /// in BombDelay.
    /// </summary>
    public void Deal_Bomb_Dmg(int Bomb_Dmg)
    {
        Instantiate(BombParticle, Player.transform.position + new Vector3(0, 0, -0.1f), Quaternion.Euler(-90, 180, 0));
        StartCoroutine(BombDelay(Bomb_Dmg));
    }

    /// <summary>
    /// Shakes from the current gain up to 4 and back to 0, 0.5 s each way. An enemy is hit when a
    /// hidden z-0 cover on its cell lies within 1.428286 of the player: a diagonal neighbour at
    /// about 1.414 qualifies, a cell two steps away at 2 does not.
    /// </summary>
    public IEnumerator BombDelay(int Damage)
    {
        yield return new WaitForSeconds(1.4f);
        StartCoroutine(CameraShake(CurrentShake, 4, 0, 0.5f));
        for (int i = 0; i < Dungeon.transform.childCount; i++)
        {
            if (Dungeon.transform.GetChild(i).CompareTag("Enemy"))
            {
                for (int ii = 0; ii < Dungeon.transform.childCount; ii++)
                {
                    if (Dungeon.transform.GetChild(ii).position.x == Dungeon.transform.GetChild(i).position.x)
                        if (Dungeon.transform.GetChild(ii).position.y == Dungeon.transform.GetChild(i).position.y)
                            if ((Dungeon.transform.GetChild(ii).position.z == 0))
                                if (Dungeon.transform.GetChild(ii).gameObject.activeSelf == false)
                                    if ((Vector3.Distance(Player.transform.position, Dungeon.transform.GetChild(ii).position) <= 1.428286f))
                                    {

                                        InitializePlayer player = Player.GetComponentInChildren<InitializePlayer>();
                                        InitializeEnemy enemyhit = Dungeon.transform.GetChild(i).GetComponent<InitializeEnemy>();

                                        // Unlike DealDmgToEnemy, this subtraction does not clamp,
                                        // and the kill is paid as soon as HP reaches 0 or less.
                                        enemyhit.enemy.HP -= Damage;
                                        if (enemyhit.enemy.HP <= 0) CheckIfEnemyKilled(enemyhit, player, false, false);

                                        StartCoroutine(ChangeColor(enemyhit.Artwork, enemyhit, player));

                                    }
                }

            }
        }

    }

    /// <summary>
    /// Lerps the amplitude from A to B over T seconds, then from B to C over T more; with T = 0.5,
    /// rate 2 makes each leg 0.5 s. Mathf.Lerp clamps, so the last frame's overshoot stays at the
    /// end value.
    /// </summary>
    public IEnumerator CameraShake(float A, float B, float C, float T)
    {
        float elapsed = 0.0f;

        float rate = 1.0f / T;

        while (elapsed < 1.0f)
        {

            elapsed += Time.deltaTime * rate;
            CinemachineShake.m_AmplitudeGain = Mathf.Lerp(A, B, elapsed);


            yield return null;
        }
        elapsed = 0;
        while (elapsed < 1.0f)
        {

            elapsed += Time.deltaTime * rate;
            CinemachineShake.m_AmplitudeGain = Mathf.Lerp(B, C, elapsed);


            yield return null;
        }

    }

    /// <summary>
    /// Creates the shop under this object only on the first visit. It then parents it to the
    /// canvas, applies -10 to each RectTransform side and scales it from 0 to 1 over 0.3 s. Between
    /// the SetActive calls the UI is re-placed while hidden.
    /// </summary>
    public void OpenShop(bool AlreadyOpen)
    {

        if (!AlreadyOpen)
        {
            New_Shop_UI = Instantiate(InGameShop, transform);

        }

        New_Shop_UI.SetActive(false);
        New_Shop_UI.transform.SetParent(FloorMana_Ref.Canvas_Ref.transform);
        New_Shop_UI.transform.localScale = new Vector3(1, 1, 1);

        New_Shop_UI.GetComponent<RectTransform>().SetLeft(-10);
        New_Shop_UI.GetComponent<RectTransform>().SetRight(-10);
        New_Shop_UI.GetComponent<RectTransform>().SetTop(-10);
        New_Shop_UI.GetComponent<RectTransform>().SetBottom(-10);


        New_Shop_UI.SetActive(true);
        // The shop gets the FloorManager reference after activation, and In_Shop marks that the
        // shop is showing.
        New_Shop_UI.GetComponent<IngameShop>().FloorManaRef = FloorMana_Ref;
        FloorMana_Ref.In_Shop = true;
        StartCoroutine(FloorMana_Ref.Scale_Item(New_Shop_UI, new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0.3f, 1f, false));
    }


    /// <summary>
    /// Unlocking turns each locked cover within 1.6 of the dead enemy back to "Uncover". It then
    /// re-locks any cover still near another revealed enemy, so overlapping zones stay locked.
    /// Locking only tags nearby "Uncover" covers, and swapping the material shows the change.
    /// </summary>
    public void Un_Lock_Tiles(bool Unlock, Transform Enemy_Position)
    {
        // Here, we change the tiles according to the fact the enemy is alive or not !
        if (Unlock)
        {
            foreach (Transform TileOne in Dungeon.transform)
            {
                if (TileOne.CompareTag("Locked"))
                {
                    if (CheckifInrange(TileOne, Enemy_Position))
                    {
                        TileOne.GetComponent<SpriteRenderer>().material = UnlockedMatt;
                        TileOne.tag = "Uncover";
                    }
                }
            }
            foreach (Transform Tilei in Dungeon.transform)
            {
                // The dead enemy is skipped by reference, so its own zone is not locked again.
                if (Tilei.CompareTag("Enemy") && Tilei != Enemy_Position)
                {
                    if (EnemyIsRevealed(Tilei))
                    {
                        foreach (Transform Tileii in Dungeon.transform)
                        {
                            if (Tileii.CompareTag("Uncover"))
                            {
                                if (CheckifInrange(Tileii, Tilei))
                                {

                                    Tileii.GetComponent<SpriteRenderer>().material = LockedMatt;
                                    Tileii.tag = "Locked";


                                }
                            }
                        }
                    }
                }
            }
        }

        else
        {
            foreach (Transform Tile in Dungeon.transform)
            {
                if (Tile.CompareTag("Uncover"))
                {
                    if (CheckifInrange(Tile, Enemy_Position))
                    {
                        Tile.GetComponent<SpriteRenderer>().material = LockedMatt;
                        Tile.tag = "Locked";
                    }
                }
            }
        }
    }

    /// <summary>
    /// The enemy counts as revealed when a ray at its own cell hits it first, meaning no active
    /// cover lies above it.
    /// </summary>
    bool EnemyIsRevealed(Transform Enemy)
    {
        RaycastHit2D hitData = Physics2D.GetRayIntersection
                            (Camera.main.ScreenPointToRay
                                (Camera.main.WorldToScreenPoint(Enemy.position)));

        if (hitData.transform.gameObject.CompareTag("Enemy"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Plays the spike-out sprite and Trap[0], flashes the player only when Hit is set, then 0.3 s
    /// later plays spike-in and Trap[1]; the array needs at least two clips.
    /// </summary>
    IEnumerator ActivateTrap(GameObject TrapGO, bool Hit, InitializePlayer Playercol)
    {
        TrapGO.GetComponent<SpriteRenderer>().sprite = Spikes_Out;
        Audio.PlayOneShot(Trap[0]);

        if (Hit)
        {
            StartCoroutine(ChangePlayerColor());
        }


        yield return new WaitForSeconds(0.3f);
        TrapGO.GetComponent<SpriteRenderer>().sprite = Spikes_In;
        Audio.PlayOneShot(Trap[1]);
        yield return null;
    }

    /// <summary>
    /// 1.6 reaches the four orthogonal neighbours at 1 and the diagonals at about 1.414, but not
    /// cells 2 away. Hidden tiles never count.
    /// </summary>
    bool CheckifInrange(Transform Tile, Transform Enemy)
    {
        if ((Vector3.Distance(Tile.position, Enemy.position) <= 1.6) && Tile.gameObject.activeSelf == true)
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Returns the last child tagged "Door", or null when the floor has none.
    /// </summary>
    GameObject ReturnDoor()
    {
        GameObject Door = null;
        foreach (Transform Tile in Dungeon.transform)
        {
            if (Tile.gameObject.CompareTag("Door"))
            {
                Door = Tile.gameObject;
            }
        }
        return Door;
    }

    /// <summary>
    /// Starts the attack animation, waits a wind-up set by the character, spawns the slash effect,
    /// deals damage and flashes the enemy, then turns the animation off after a short tail. For any
    /// other character name no damage is dealt and the animation stops at once.
    /// </summary>
    IEnumerator Strike_Enemy(InitializePlayer player, InitializeEnemy enemyhit, int DmgDealt)
    {
        player.Attack_Enemy(true);
        player.transform.GetChild(0).GetComponent<Animator>().speed = CombatSpeed;
        if (FloorManager.instance.Active_Character().Name == "Adventurer")
        {
            yield return new WaitForSeconds(0.44f / CombatSpeed);
            // The slash is placed up and to the left of the enemy and lower in z; the Adventurer's
            // goes to -2, the others to -1.
            Instantiate(AdventurerSlash, enemyhit.transform.position + new Vector3(-0.75f, 0.6f, -2), player.transform.rotation);
            DealDmgToEnemy(enemyhit, DmgDealt);
            StartCoroutine(ChangeColor(enemyhit.Artwork, enemyhit, player));
            yield return new WaitForSeconds(0.07f / CombatSpeed);
        }
        else if (FloorManager.instance.Active_Character().Name == "Gold Seeker")
        {
            yield return new WaitForSeconds(0.683f / CombatSpeed);
            Instantiate(GoldSeekerSlash, enemyhit.transform.position + new Vector3(-0.75f, 0.6f, -1), player.transform.rotation);
            DealDmgToEnemy(enemyhit, DmgDealt);
            StartCoroutine(ChangeColor(enemyhit.Artwork, enemyhit, player));
            yield return new WaitForSeconds(0.1f / CombatSpeed);
        }
        else if (FloorManager.instance.Active_Character().Name == "Queen")
        {
            yield return new WaitForSeconds(0.2f / CombatSpeed);
            Instantiate(QueenSlash, enemyhit.transform.position + new Vector3(-0.75f, 0.6f, -1), player.transform.rotation);
            DealDmgToEnemy(enemyhit, DmgDealt);
            StartCoroutine(ChangeColor(enemyhit.Artwork, enemyhit, player));
            yield return new WaitForSeconds(0.07f / CombatSpeed);
        }
        else if (FloorManager.instance.Active_Character().Name == "Jester")
        {
            yield return new WaitForSeconds(0.35f / CombatSpeed);
            Instantiate(JesterSlash, enemyhit.transform.position + new Vector3(-0.75f, 0.6f, -1), player.transform.rotation);
            DealDmgToEnemy(enemyhit, DmgDealt);
            StartCoroutine(ChangeColor(enemyhit.Artwork, enemyhit, player));
            yield return new WaitForSeconds(0.05f / CombatSpeed);
        }
        player.Attack_Enemy(false);
    }

    /// <summary>
    /// Receives the enemy's art child and tints that object's children 1, 2 and 3, so the art needs
    /// at least four children.
    /// </summary>
    void ChangeColorEnemy(GameObject Enemy, Color NewColor)
    {
        Enemy.transform.GetChild(1).GetComponent<SpriteRenderer>().color = NewColor;
        Enemy.transform.GetChild(2).GetComponent<SpriteRenderer>().color = NewColor;
        Enemy.transform.GetChild(3).GetComponent<SpriteRenderer>().color = NewColor;
    }

    /// <summary>
    /// The pause after each strike, by character; unknown names get the Adventurer's 0.447 s. The
    /// caller divides it by CombatSpeed: Gold Seeker at 1.5 waits 0.783 / 1.5 ≈ 0.522 s.
    /// </summary>
    float DetermineAnimationDelay()
    {
        float Delay = 0.447f;

        if (FloorManager.instance.Active_Character().Name == "Adventurer")
        {
            Delay = 0.447f;
        }
        else if (FloorManager.instance.Active_Character().Name == "Gold Seeker")
        {
            Delay = 0.783f;
        }
        else if (FloorManager.instance.Active_Character().Name == "Queen")
        {
            Delay = 0.27f;
        }
        else if (FloorManager.instance.Active_Character().Name == "Jester")
        {
            Delay = 0.355f;
        }

        return Delay;
    }
}
