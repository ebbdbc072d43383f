/*
 * Runs the death popup. Start shows the life-stone count, the ruby balance and a revive price that
 * doubles with each paid revive, then shows only the options the player can afford. Each handler
 * restores the active character to full health and sets Alive, then shrinks and destroys the
 * popup. Returning to the tavern also ends the run, banks its rubies, saves and loads the shop
 * scene. FloorManaRef and the option objects are hidden public fields that must be set before
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class Death_Screen_Script : MonoBehaviour
{
    [HideInInspector]
    public FloorManager FloorManaRef;
    [HideInInspector]
    public GameObject Life_Stone;
    [HideInInspector]
    public GameObject Return_Tavern;
    [HideInInspector]
    public GameObject Hard_Currency;
    public TextMeshProUGUI Amount_Life_Stones;
    public TextMeshProUGUI Ruby_left;
    public TextMeshProUGUI Revive_Cost;
    private int ReviveCost;
    void Start()
    {
        Amount_Life_Stones.text = FloorManaRef.Share_Amount_LifeStones() + " remaining";
        Ruby_left.text = FloorManaRef.Convert_Money_Text(FloorManaRef.ShareGold_or_Ruby(false)) + " remaining";

        // The price is 5 * 2^deaths: 5 with no paid revives, 20 after two and 40 after three.
        ReviveCost = 5 * (int)Mathf.Pow(2f,FloorManaRef.ShareDeathCount());

        if(ReviveCost == 0)
        {
            ReviveCost = 5;
        }

        Revive_Cost.text = "Spend "+ ReviveCost + " Rubies";

        if(FloorManaRef.ShareGold_or_Ruby(false) >= ReviveCost)
        {
            Hard_Currency.SetActive(true);
        }
        else
        {
            Hard_Currency.SetActive(false);
        }

        if(FloorManaRef.Share_Amount_LifeStones() > 0)
        {
            Life_Stone.SetActive(true);
        }
        else
        {
            Life_Stone.SetActive(false);
        }

        // When exactly one of the two options is visible, it moves to local y -40. With both or
        // neither visible, the positions stay as placed in the scene.
        if(Hard_Currency.activeSelf == false && Life_Stone.activeSelf == true)
        {
            Life_Stone.transform.localPosition = new Vector3(0, -40, 0);
        }
        else if(Hard_Currency.activeSelf == true && Life_Stone.activeSelf == false)
        {
            Hard_Currency.transform.localPosition = new Vector3(0,-40,0);
        }
    }

    public IEnumerator Scale_Item(GameObject Object, Vector3 a, Vector3 b, float time, float Speed, bool Backwards)
    {
        var i = 0f;
        // rate is Speed/time, so with time 0.3 and Speed 1 the scale reaches its end in about 0.3
        // s. Backwards swaps the endpoints, and Lerp clamps the last step that overshoots 1.
        var rate = (1 / time) * Speed;

        while(i < 1)
        {
            i += Time.deltaTime * rate;

            if(Backwards)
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
    private IEnumerator WaitToDestroy(GameObject Destroyed, float Time_delay)
    {
        yield return new WaitForSeconds(Time_delay);
        Destroy(Destroyed);
    }

    public void Close_Item()
    {
        // Shrinks the popup from scale 1 to 0 and destroys it once the 0.3 s shrink is over.
        StartCoroutine(Scale_Item(gameObject, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0.3f, 1f, true));
        StartCoroutine(WaitToDestroy(gameObject, 0.3f));
    }

    public void Use_Crystal()
    {
        FloorManaRef.Update_LifeStone_Count(FloorManaRef.Share_Amount_LifeStones()-1);
        FloorManaRef.Alive = true;
        FloorManaRef.Active_Character().Health = FloorManaRef.Active_Character().Max_Health;
        Close_Item();

    }

    public void Pay_Hard_Currency()
    {
        // Pays the current price and raises the death count, which doubles the next price.
        FloorManager.instance.Update_Gold_or_Ruby(false,(int)FloorManager.instance.ShareGold_or_Ruby(false) - ReviveCost);
        FloorManaRef.Alive = true;
        FloorManager.instance.UpdateDeathCount(FloorManager.instance.ShareDeathCount() + 1);
        FloorManaRef.Active_Character().Health = FloorManaRef.Active_Character().Max_Health;
        Close_Item();
    }

    public void Return_To_Tavern()
    {
        if(FloorManaRef.Share_Artifact_Inventory().Count > 0)
        {
            FloorManaRef.RemoveAllArtifacts();
        }

        FloorManaRef.Active_Character().Health = FloorManaRef.Active_Character().Max_Health;
        FloorManaRef.Alive = true;
        FloorManaRef.Update_Floor(1);

        // In-run rubies are added to the saved ruby total before the run counters are zeroed.
        // DefaultSave runs after both steps, so the save holds the new balance.
        FloorManager.instance.Update_Gold_or_Ruby(false, FloorManager.instance.ShareGold_or_Ruby(false) + FloorManager.instance.Share_InGameRuby());
        FloorManager.instance.Update_InGameRuby(0);
        FloorManager.instance.Update_InLoopGold(0);

        FloorManager.instance.DefaultSave();

        SceneManager.LoadScene("EloShop");

        // LoadScene does not switch scenes until the frame ends, so this call still runs on the
        // current popup.
        Close_Item();



    }
}
