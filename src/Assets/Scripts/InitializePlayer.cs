/*
 * Spawns the prefab matching FloorManager's active character under this object in Basic_Scene and
 * Boss_Battle, then drives it. Each frame it calls FloorManager.PlayerDeath while health is at or
 * below zero, and shows HideKey once the tile key is found. Other scripts use the static instance
 * to set attack animations, flip facing, tint sprite parts or add kill gold to the in-loop total.
 * NewChara is set only in Awake, so Attack_Enemy, LookRight and LookLeft depend on one of those
 * two scenes and a known character name.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class InitializePlayer : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so it refers to whichever InitializePlayer woke last.
    /// </summary>
    public static InitializePlayer instance;

    public FloorManager Floor_Mana_Ref;

    public TextMeshProUGUI Player_HP;
    public TextMeshProUGUI Level;

    public GameObject[] PlayerCharacters;

    private GameObject NewChara;

    public GameObject HideKey;

    void Awake()
    {
        instance = this;

        // Prefab indices are fixed: Adventurer 0, Gold Seeker 1, Jester 2, Queen 3; any other name
        // leaves NewChara unset.
        if ((SceneManager.GetActiveScene().name == "Basic_Scene") || (SceneManager.GetActiveScene().name == "Boss_Battle")) {
            if (Floor_Mana_Ref.Active_Character().Name == "Adventurer") {
                NewChara = Instantiate(PlayerCharacters[0], transform);
            } else if (Floor_Mana_Ref.Active_Character().Name == "Gold Seeker") {
                NewChara = Instantiate(PlayerCharacters[1], transform);
            } else if (Floor_Mana_Ref.Active_Character().Name == "Jester") {
                NewChara = Instantiate(PlayerCharacters[2], transform);
            } else if (Floor_Mana_Ref.Active_Character().Name == "Queen") {
                NewChara = Instantiate(PlayerCharacters[3], transform);
            }

            // The local position and the scale of 10, 10, 1 place the model relative to this
            // object; that scale is also the left-facing one LookLeft restores.
            NewChara.transform.SetParent(this.gameObject.transform);
            NewChara.transform.localPosition = new Vector3(0f, -28f, .25f);
            NewChara.transform.localScale = new Vector3(10f, 10f, 1f);

            // The key marker starts hidden in Basic_Scene and Update shows it again once the key
            // is found.
            if (SceneManager.GetActiveScene().name == "Basic_Scene") {
                HideKey.SetActive(false);
            }
        }
    }

    void Update()
    {
        // PlayerDeath is called only while Alive is true, on any frame where health is zero or
        // below.
        if (Floor_Mana_Ref.GetComponent<FloorManager>().Active_Character().Health <= 0 && Floor_Mana_Ref.GetComponent<FloorManager>().Alive) {
            Floor_Mana_Ref.GetComponent<FloorManager>().PlayerDeath();
        }

        if ((SceneManager.GetActiveScene().name == "Basic_Scene") && (FloorManager.instance.TouchTiles_Ref.FoundKey)) {
            HideKey.SetActive(true);
        }
    }

    public void GainGold()
    {
        // Gold added is ((dungeon + 1) * 15 + 10) * killing gold * card boost, times 1.2 under the
        // gold boost, then truncated by the int cast; at dungeon 2 with both factors 1 that is 55,
        // or 66 boosted.
        if (FloorManager.instance.ShareGold_Boost())
        {
            FloorManager.instance.Update_InLoopGold((int)FloorManager.instance.Share_InLoop_Gold() + (int)(((((FloorManager.instance.ShareCurrentDungeon() + 1) * 15) + 10) * (FloorManager.instance.Share_Killing_Gold() * FloorManager.instance.Share_GoldCard_Boost())) * 1.2f));
        }
        else
        {
            FloorManager.instance.Update_InLoopGold((int)FloorManager.instance.Share_InLoop_Gold() + (int)(((((FloorManager.instance.ShareCurrentDungeon() + 1) * 15) + 10) * (FloorManager.instance.Share_Killing_Gold() * FloorManager.instance.Share_GoldCard_Boost()))));
        }
    }

    /// <summary>
    /// Each character uses its own Animator bool, and an unknown name changes nothing.
    /// </summary>
    public void Attack_Enemy(bool StartStop) {
        if (Floor_Mana_Ref.Active_Character().Name == "Adventurer") {
            NewChara.GetComponent<Animator>().SetBool("AdventurerAttack", StartStop);
        } else if (Floor_Mana_Ref.Active_Character().Name == "Gold Seeker") {
            NewChara.GetComponent<Animator>().SetBool("GoldAttack", StartStop);
        } else if (Floor_Mana_Ref.Active_Character().Name == "Jester") {
            NewChara.GetComponent<Animator>().SetBool("JesterAttack", StartStop);
        } else if (Floor_Mana_Ref.Active_Character().Name == "Queen") {
            NewChara.GetComponent<Animator>().SetBool("QueenAttack", StartStop);
        }
    }

    public void ChangeColor(Color NewColor) {
        // Basic_Scene uses child 0 and Boss_Battle child 1 as the character root; any other scene
        // falls back to 0.
        int CharaIndex = 0;
        if (SceneManager.GetActiveScene().name == "Basic_Scene") {
            CharaIndex = 0;
        } else if (SceneManager.GetActiveScene().name == "Boss_Battle") {
            CharaIndex = 1;
        }

        // Adventurer tints sprite children 5 to 12, Gold Seeker and Jester 5 to 11, and any other
        // character 5 to 10.
        if (Floor_Mana_Ref.Active_Character().Name == "Adventurer") {
            gameObject.transform.GetChild(CharaIndex).GetChild(5).GetComponent<SpriteRenderer>().color = NewColor;
            gameObject.transform.GetChild(CharaIndex).GetChild(6).GetComponent<SpriteRenderer>().color = NewColor;
            gameObject.transform.GetChild(CharaIndex).GetChild(7).GetComponent<SpriteRenderer>().color = NewColor;
            gameObject.transform.GetChild(CharaIndex).GetChild(8).GetComponent<SpriteRenderer>().color = NewColor;
            gameObject.transform.GetChild(CharaIndex).GetChild(9).GetComponent<SpriteRenderer>().color = NewColor;
            gameObject.transform.GetChild(CharaIndex).GetChild(10).GetComponent<SpriteRenderer>().color = NewColor;
            gameObject.transform.GetChild(CharaIndex).GetChild(11).GetComponent<SpriteRenderer>().color = NewColor;
            gameObject.transform.GetChild(CharaIndex).GetChild(12).GetComponent<SpriteRenderer>().color = NewColor;
        } else if (Floor_Mana_Ref.Active_Character().Name == "Gold Seeker" || Floor_Mana_Ref.Active_Character().Name == "Jester") {
            gameObject.transform.GetChild(CharaIndex).GetChild(5).GetComponent<SpriteRenderer>().color = NewColor;
            gameObject.transform.GetChild(CharaIndex).GetChild(6).GetComponent<SpriteRenderer>().color = NewColor;
            gameObject.transform.GetChild(CharaIndex).GetChild(7).GetComponent<SpriteRenderer>().color = NewColor;
            gameObject.transform.GetChild(CharaIndex).GetChild(8).GetComponent<SpriteRenderer>().color = NewColor;
            gameObject.transform.GetChild(CharaIndex).GetChild(9).GetComponent<SpriteRenderer>().color = NewColor;
            gameObject.transform.GetChild(CharaIndex).GetChild(10).GetComponent<SpriteRenderer>().color = NewColor;
            gameObject.transform.GetChild(CharaIndex).GetChild(11).GetComponent<SpriteRenderer>().color = NewColor;
        } else {
            gameObject.transform.GetChild(CharaIndex).GetChild(5).GetComponent<SpriteRenderer>().color = NewColor;
            gameObject.transform.GetChild(CharaIndex).GetChild(6).GetComponent<SpriteRenderer>().color = NewColor;
            gameObject.transform.GetChild(CharaIndex).GetChild(7).GetComponent<SpriteRenderer>().color = NewColor;
            gameObject.transform.GetChild(CharaIndex).GetChild(8).GetComponent<SpriteRenderer>().color = NewColor;
            gameObject.transform.GetChild(CharaIndex).GetChild(9).GetComponent<SpriteRenderer>().color = NewColor;
            gameObject.transform.GetChild(CharaIndex).GetChild(10).GetComponent<SpriteRenderer>().color = NewColor;
        }
    }

    public void LookRight() {
        // A negative x scale mirrors the model horizontally; LookLeft restores the spawn scale.
        NewChara.transform.localScale = new Vector3(-10f, 10f, 1f);
    }

    public void LookLeft() {
        NewChara.transform.localScale = new Vector3(10f, 10f, 1f);
    }
}
