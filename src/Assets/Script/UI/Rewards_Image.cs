/*
 * Animates a reward popping out and lets the player collect it. Spawn_Loot sets the sprite and
 * rarity glow, throws the body along one of five arcs, and turns gravity up after a short delay.
 * Update freezes the body once it falls to the chosen stop height. PickUpItem grants the reward
 * through FloorManager, hides the visuals, and deactivates the object after its sound finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Rewards_Image : MonoBehaviour
{
    public Material Rare_Material;
    public Material Epic_Material;
    public Material Legendary_Material;

    public Rewards RewardChosen;

    public AudioClip Sound;

    [Space(3)]
    [Header("Reward details")]
    public Image Glow;
    public Image Reward_Image;

    public GameObject Take_Button;

    /// <summary>
    /// Target y for the anchored position; it stays 0 until Spawn_Loot sets it.
    /// </summary>
    int StopPosition;

    public int High_Stop;
    public int Low_Stop;


    public FloorManager FloorMana_Ref;

    public BossLoot BossLootRef;

    //Spawn the right prefab depending on the thing it is tied too
    public void Spawn_Loot(int Path)
    {
        Determine_Rarity(RewardChosen);

        Reward_Image.sprite = RewardChosen.Image;

        // Path 0 goes straight up to the low stop, 1 and 2 are mirrored arcs to the high stop, and
        // 3 and 4 are wider mirrored arcs to the low stop. Other values apply no force and keep
        // the previous StopPosition.
        if (Path == 0)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 1500));
            StopPosition = Low_Stop;
        }
        else if (Path == 1)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(750, 1750));
            StopPosition = High_Stop;
        }
        else if (Path == 2)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(-750, 1750));
            StopPosition = High_Stop;
        }
        else if (Path == 3)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(1000, 2000));
            StopPosition = Low_Stop;
        }
        else if (Path == 4)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(-1000, 2000));
            StopPosition = Low_Stop;
        }

        // Gravity is raised only after 0.2 seconds, so the launch force lifts the item before the
        // strong pull brings it down.
        StartCoroutine(Delay_Gravity(.2f, 80));
    }

    private void Update()
    {
        // Turning off simulation freezes the body in place; this check runs every frame, including
        // before any spawn.
        if (GetComponent<RectTransform>().anchoredPosition.y <= StopPosition)
        {
            GetComponent<Rigidbody2D>().simulated = false;
        }
    }

    void Determine_Rarity(Rewards Chosen)
    {
        // A rarity string other than these four leaves the glow as it was; the non-common cases
        // only swap the material.
        if (Chosen.Rarity == "Commun")
        {
            Glow.enabled = false;
            Glow.GetComponent<Image>().material = null;
        }

        if (Chosen.Rarity == "Rare")
        {
            Glow.GetComponent<Image>().material = Rare_Material;
        }

        if (Chosen.Rarity == "Epic")
        {
            Glow.GetComponent<Image>().material = Epic_Material;
        }

        if (Chosen.Rarity == "Legendary")
        {
            Glow.GetComponent<Image>().material = Legendary_Material;
        }
    }

    public IEnumerator Delay_Gravity(float Delay, int Intensity)
    {
        yield return new WaitForSeconds(Delay);

        GetComponent<Rigidbody2D>().gravityScale = Intensity;
    }

    public IEnumerator SoundBeforeDisable()
    {
        while (GetComponent<AudioSource>().isPlaying)
        {
            yield return null;
        }

        gameObject.SetActive(false);
    }

    public void PickUpItem()
    {
        // Codes not listed here grant nothing, but the reward still plays its sound and hides.
        if (RewardChosen.Code == "Skin-001")
        {
            FloorMana_Ref.Update_Tom_Pieces(FloorMana_Ref.Share_Tom_Pieces() + 1);
        }

        if (RewardChosen.Code == "Skin-002")
        {
            FloorMana_Ref.Update_Tom_Pieces(FloorMana_Ref.Share_Tom_Pieces() + 5);
        }

        if (RewardChosen.Code == "Gold-001")
        {
            // With the gold boost the payout is 1.2 times the base: 50 becomes 60, and 240 becomes
            // 288.
            if (FloorMana_Ref.ShareGold_Boost() == true)
            {
                FloorMana_Ref.Update_InLoopGold((int)FloorMana_Ref.Share_InLoop_Gold() + 60);
            }
            else
            {
                FloorMana_Ref.Update_InLoopGold((int)FloorMana_Ref.Share_InLoop_Gold() + 50);
            }
        }

        if (RewardChosen.Code == "Gold-002")
        {
            if (FloorMana_Ref.ShareGold_Boost() == true)
            {
                FloorMana_Ref.Update_InLoopGold((int)FloorMana_Ref.Share_InLoop_Gold() + 288);
            }
            else
            {
                FloorMana_Ref.Update_InLoopGold((int)FloorMana_Ref.Share_InLoop_Gold() + 240);
            }
        }

        if (RewardChosen.Code == "Ruby-001")
        {
            FloorMana_Ref.Update_InGameRuby(FloorMana_Ref.Share_InGameRuby() + 15);
        }

        if (RewardChosen.Code == "Ruby-002")
        {
            FloorMana_Ref.Update_InGameRuby(FloorMana_Ref.Share_InGameRuby() + 35);
        }

        gameObject.GetComponent<AudioSource>().PlayOneShot(Sound);

        // Children are hidden rather than the object itself, because deactivating the object would
        // stop its AudioSource and the coroutine. The object is deactivated once playback ends.
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (child != null)
            {
                child.SetActive(false);
            }
        }

        StartCoroutine(SoundBeforeDisable());
    }
}
