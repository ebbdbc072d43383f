/*
 * A timed target that switches itself off after Life_Span whole seconds unless it is hit first. A
 * hit copies the active character's Attack into the player's damage, disables the collider, turns
 * the sprite white, then grows and shrinks it before deactivating it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;
using UnityEngine.UI;

public class Targets_Script : MonoBehaviour
{
    Stopwatch timer;

    int Life_Span = 2;
    public GameObject Player_Ref;

    void Start()
    {
        timer = new Stopwatch();
        timer.Start();

    }

    void Update()
    {
        // Integer division floors milliseconds to whole seconds, so with Life_Span 2 the target
        // switches off once 2000 to 2999 ms have passed.
        if ((int)timer.ElapsedMilliseconds / 1000 == Life_Span)
        {
            Destroy_Target();
        }
    }

    ///<summary>Determine life span in seconds.</summary>
    public void Determine_Difficulty(int Diff)
    {
        // Values other than 1, 2 or 3 keep the current Life_Span, which is 2 by default.
        if (Diff == 1)
        {
            Life_Span = 1;
        } else if (Diff == 2)
        {
            Life_Span = 2;
        } else if (Diff == 3)
        {
            Life_Span = 3;
        }
    }

    private void Destroy_Target()
    {
        gameObject.SetActive(false);
    }

    public void Target_Hit()
    {
        Player_Ref.GetComponent<Player_Movement>().Player_Damage = FloorManager.Active_Character_Static.Attack; 
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<SpriteRenderer>().color = Color.white;
        StartCoroutine(Target_FeedBack(gameObject.transform.localScale, gameObject.transform.localScale + new Vector3(.3f,.3f,.3f), new Vector3(0f,0f,0f), 0.5f));
    }

    /// <summary>
    /// Each phase lasts T seconds: the target grows by 0.3 per axis, shrinks to zero, then pauses
    /// 0.5 seconds. The stopwatch keeps running meanwhile, so Update may deactivate the target
    /// first.
    /// </summary>
    public IEnumerator Target_FeedBack(Vector3 A, Vector3 B, Vector3 C, float T)
    {
        var elapsedTime = 0f;

        while (elapsedTime < 1f)
        {
            elapsedTime += Time.deltaTime * (1f / T);
            gameObject.transform.localScale = Vector3.Lerp(A, B, elapsedTime);
            yield return null;
        }

        elapsedTime = 0f;
        while (elapsedTime < 1f)
        {
            elapsedTime += Time.deltaTime * (1f / T);
            gameObject.transform.localScale = Vector3.Lerp(B, C, elapsedTime);
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);
        gameObject.SetActive(false);
    }


}
