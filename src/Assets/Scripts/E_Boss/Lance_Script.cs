/*
 * Drives a homing lance. For 1.5 s after spawning it keeps turning to face the player, then it
 * locks its heading and flies straight along its up axis. When it touches the player, it subtracts
 * the boss's damage from the active character, flashes the player red and destroys itself 0.2 s
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lance_Script : MonoBehaviour
{
    public GameObject Player;
    public int Damage;
    private System.Diagnostics.Stopwatch timer;
    private bool Lock_On;
    public GameObject BossRef;
    private bool Active = true;

    void Start()
    {
        timer = new System.Diagnostics.Stopwatch();
        // The Stopwatch measures real time, so the 1.5 s aiming phase ignores Time.timeScale.
        timer.Start();
        
        Damage = Player.GetComponent<Player_Movement>().Boss_Ref.GetComponent<Initialize_Boss>().BossDmg();
        Vector3 vectorToTarget = Player.transform.position - transform.position;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y,vectorToTarget.x) * Mathf.Rad2Deg;
        // Atan2 gives the angle from +x, and subtracting 90 points transform.up at the player: a
        // player straight above gives 90 - 90 = 0.
        transform.rotation = Quaternion.Euler(0,0,angle - 90f);
    }

    void Update()
    {
        if(Lock_On == false)
        {
        Update_Rotation();
        }

        if(timer.ElapsedMilliseconds >= 1500 )
        {
            Lock_On = true;
            // Once Lock_On is set, Update_Rotation stops, so the lance keeps one heading and moves
            // at 6 units per second.
            transform.position += transform.up * Time.deltaTime * 6;
        }
    }

    private void Update_Rotation()
    {
        Vector3 vectorToTarget = Player.transform.position - transform.position;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y,vectorToTarget.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0,0,angle - 90f);
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.tag == "Player")
        {
            // The damage is read again from BossRef here, not from the Damage field filled in
            // Start.
            FloorManager.instance.Active_Character().Health = FloorManager.instance.Active_Character().Health - BossRef.GetComponent<Initialize_Boss>().BossDmg();
            StartCoroutine(PlayerColorChange());
           Player.GetComponent<Player_Movement>().LanceFeedBack();
        }
    }

    public IEnumerator PlayerColorChange()
    {
        Player.GetComponent<InitializePlayer>().ChangeColor(Color.red);
        yield return new WaitForSeconds(0.2f);
        Player.GetComponent<InitializePlayer>().ChangeColor(Color.white);
        Destroy(gameObject);
    }
}
