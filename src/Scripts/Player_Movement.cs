/*
 * Runs a boss fight as a loop of two phases, driven by Combat_State and chained coroutines. In
 * phase 1 the player glides back to a fixed point while Spawn_Target places targets one at a time;
 * tapping a target hits it, lowers the boss health slider and shakes the camera. Once the quota is
 * spawned, the targets are cleared, Combat_State becomes 0, and Spawn_Lance places seven lances
 * while the player drags the character by touch. Three seconds after the last lance, Timer_Left
 * clears the lances, resets the counters and starts the target phase again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player_Movement : MonoBehaviour
{
    private float deltaX, deltaY;
    private bool moveAllowed, IsOnPlayer;
    public GameObject Player;

    //Bosses 
    Vector3 touchPosition;
    float movespeed = 10;
    Rigidbody2D rb;
    Vector3 direction;
    /// <summary>
    /// 1 is the target-tapping phase and 0 the dragging phase; Update acts on no other value.
    /// </summary>
    public int Combat_State = 1;
    bool Holding;
    float StartPosX;
    float StartPosY;
    public Camera Main_Camera;

    //Target Script
    public int Difficulty;
    public GameObject Targets;
    public GameObject Parent_Targets;
    /// <summary>
    /// Holds the colliders of targets spawned this round, which CanspawnHere uses to keep new
    /// targets apart. It is cleared when the round switches to lances.
    /// </summary>
    public List<CircleCollider2D> colliders = new List<CircleCollider2D>();
    public GameObject Boss_Ref;

    //Lance Script
    public GameObject Lance;
    int Lances_Spawned;
    public GameObject Lance_Parent;
    public List<BoxCollider2D> Lance_Colliders = new List<BoxCollider2D>();
    public int Lance_Spawn_Rate;
    int Targets_spawned;
    public float Speed;
    float target_spawn_rate;
    int Target_Quantity;

    //Boss Feedback
    public Cinemachine.CinemachineVirtualCamera CamCMV;
    Cinemachine.CinemachineBasicMultiChannelPerlin CinemachineShake;
    float ShakeAmount;
    public float CurrentShake;

    //Damage 
    public int Player_Damage;


    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        if (Difficulty == 1)
        {
            target_spawn_rate = 0.7f;
            Target_Quantity = 7;
        }
        else if (Difficulty == 2)
        {
            target_spawn_rate = 2.5f;
            Target_Quantity = 7;
        }
        else if (Difficulty == 3)
        {
            target_spawn_rate = 3.5f;
            Target_Quantity = 5;
        }
        StartCoroutine(Spawn_Target(target_spawn_rate));
        CinemachineShake = CamCMV.GetCinemachineComponent<Cinemachine.CinemachineBasicMultiChannelPerlin>();
        // ShakeAmount keeps its default of zero, so the camera starts with no shake.
        CinemachineShake.m_AmplitudeGain = ShakeAmount;
    }
    void Update()
    {
        // Read every frame so that a new shake starts from the current amplitude.
        CurrentShake = CinemachineShake.m_AmplitudeGain;
        if (Combat_State == 0)
        {
            Boss_Ref.transform.GetChild(0).GetComponent<Animator>().SetBool("BossAttack", true);
            if (Input.touchCount > 0)
            {
                var touch = Input.GetTouch(0);
                Vector2 Pos = Physics2D.GetRayIntersection(Camera.main.ScreenPointToRay(touch.position)).point;
                var hitData = Physics2D.GetRayIntersection(Camera.main.ScreenPointToRay(touch.position), Mathf.Infinity);
                if (hitData)
                {
                    // A hit on the player or on a TouchSoftZone marks the touch as on the player.
                    // The flag is cleared only when the touch ends.
                    if (hitData.transform.gameObject.tag == "Player" || hitData.transform.gameObject.tag == "TouchSoftZone")
                    {
                        IsOnPlayer = true;
                    }

                }
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        if (hitData)
                        {
                            // Dragging is allowed only if the touch began on the player. Sliding
                            // onto it during a touch sets IsOnPlayer but leaves moveAllowed false.
                            if (IsOnPlayer)
                            {
                                moveAllowed = true;
                            }
                        }
                        break;

                    case TouchPhase.Moved:
                        if (moveAllowed)
                        {
                            // MovePosition moves the body through physics to the point under the
                            // finger.
                            rb.MovePosition(new Vector2(Pos.x, Pos.y));
                        }
                        break;

                    case TouchPhase.Ended:
                        moveAllowed = false;
                        IsOnPlayer = false;
                        break;
                }
            }
        }
        if (Combat_State == 1)
        {
            Boss_Ref.transform.GetChild(0).GetComponent<Animator>().SetBool("BossAttack", false);
            // Moves at 2 units per second toward the rest point; MoveTowards stops there without
            // overshooting.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, -1.55f, -0.1f), 2 * Time.deltaTime);
            if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
            {
                var hitData = Physics2D.GetRayIntersection(Camera.main.ScreenPointToRay(Input.touches[0].position));
                if (hitData)
                {
                    if (hitData.transform.gameObject.tag == "Target")
                    {
                        hitData.transform.gameObject.GetComponent<Targets_Script>().Target_Hit();
                        // Slider.value is clamped to the slider's range, so repeated hits cannot
                        // push it below the minimum.
                        Boss_Ref.GetComponent<Initialize_Boss>().Boss_HP_Slider.value -= Player_Damage;
                        StartCoroutine(CameraShake(CurrentShake, 1.5f, 0, 0.5f));
                    }
                }
            }

        }
    }

    private IEnumerator Spawn_Target(float waitTime)
    {
        // Each call waits, places one target, then starts a fresh call of itself. Targets
        // therefore appear one per delay until Target_Quantity is reached.
        yield return new WaitForSeconds(waitTime);
        int Done = 0;
        while (Done == 0)
        {
            if (Targets_spawned < Target_Quantity)
            {
                Vector3 Target_Spawn = new Vector3(Random.Range(-2f, 1f), Random.Range(2.4f, 3f), -0.6f);
                // The loop has no yield, so a rejected random point is retried within the same
                // frame. The spawn area spans x from -2 to 1 and y from 2.4 to 3.
                if (CanspawnHere(Target_Spawn))
                {
                    GameObject Clone_Target = Instantiate(Targets, Target_Spawn, Quaternion.Euler(0, 0, 0));
                    Clone_Target.transform.SetParent(Parent_Targets.transform);
                    Clone_Target.GetComponent<Targets_Script>().Determine_Difficulty(Difficulty);
                    Clone_Target.GetComponent<Targets_Script>().Player_Ref = Player;
                    colliders.Add(Clone_Target.GetComponent<CircleCollider2D>());
                    Targets_spawned++;
                    Done = 1;
                    StartCoroutine(Spawn_Target(target_spawn_rate));
                }

            }
            else
            {
                // Once the quota is reached, the target round ends here and the first lance comes
                // after Lance_Spawn_Rate seconds.
                Done = 1;
                Combat_State = 0;
                colliders.Clear();
                Lances_Spawned = 0;
                DestroyAll_Children(Parent_Targets.transform);
                StartCoroutine(Spawn_Lance(Lance_Spawn_Rate));
            }
        }

    }

    private IEnumerator Spawn_Lance(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        int Done = 0;
        while (Done == 0)
        {
            // Seven lances per round, fixed here regardless of Difficulty.
            if (Lances_Spawned < 7)
            {
                Vector3 Lance_Spawn = Determine_Lance_Spawn();
                if (CanSpawnHereLance(Lance_Spawn))
                {
                    GameObject Clone_Lance = Instantiate(Lance, Lance_Spawn, Quaternion.Euler(0, 0, 0));
                    Clone_Lance.transform.SetParent(Lance_Parent.transform);
                    Clone_Lance.GetComponent<Lance_Script>().Player = gameObject;
                    Clone_Lance.GetComponent<Lance_Script>().BossRef = Boss_Ref;
                    Lances_Spawned++;
                    Done = 1;
                    StartCoroutine(Spawn_Lance(Lance_Spawn_Rate));
                }
            }
            else
            {
                Done = 1;
                // After the seventh lance, the dragging phase lasts three more seconds before
                // Timer_Left switches back.
                StartCoroutine(Timer_Left(3f));
            }
        }
    }

    /// <summary>
    /// The vertical half-size is used for both axes, so the area blocked around each lance is a
    /// square 4.4 times that half-size wide.
    /// </summary>
    bool CanSpawnHereLance(Vector3 Spawn_Position)
    {
        for (int Counter = 0; Counter < Lance_Colliders.Count; Counter++)
        {
            Vector3 OtherTransform = Lance_Colliders[Counter].bounds.center;
            float OtherSize = Lance_Colliders[Counter].bounds.extents.y;
            float OtherX_Neg = OtherTransform.x - OtherSize * 2.2f;
            float OtherX_Posi = OtherTransform.x + OtherSize * 2.2f;
            float OtherY_Neg = OtherTransform.y - OtherSize * 2.2f;
            float OtherY_Posi = OtherTransform.y + OtherSize * 2.2f;
            if (Spawn_Position.x >= OtherX_Neg && Spawn_Position.x <= OtherX_Posi)
            {
                if (Spawn_Position.y >= OtherY_Neg && Spawn_Position.y <= OtherY_Posi)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Peaks at 3, against 1.5 for a target hit, with the same timing.
    /// </summary>
    public void LanceFeedBack()
    {
        StartCoroutine(CameraShake(CurrentShake, 3, 0, 0.5f));
    }

    Vector3 Determine_Lance_Spawn()
    {
        // Integer Random.Range excludes its upper bound, so Randomize is 1, 2 or 3: left strip,
        // right strip or top band.
        int Randomize = Random.Range(1, 4);
        Vector3 Chosen_Side = new Vector3(0, 0, 0);
        if (Randomize == 1)
        {
            Chosen_Side = new Vector3(Random.Range(-4f, -2.5f), Random.Range(-2.6f, 1.7f), 0f);
        }
        else if (Randomize == 2)
        {
            Chosen_Side = new Vector3(Random.Range(2.5f, 4.1f), Random.Range(-2.6f, 1.7f), 0f);
        }
        else
        {
            // The int -4 converts to float, so the float overload is used and x can be any value
            // from -4 to 4.1.
            Chosen_Side = new Vector3(Random.Range(-4, 4.1f), Random.Range(1.7f, 2.6f), 0f);
        }
        return Chosen_Side;
    }

    bool CanspawnHere(Vector3 Spawn_position)
    {
        for (int Counter = 0; Counter < colliders.Count; Counter++)
        {
            Vector3 OtherTransform = colliders[Counter].bounds.center;
            float OtherSizeX = colliders[Counter].bounds.extents.x;
            float OtherSizeY = colliders[Counter].bounds.extents.y;
            // A point is refused when it lies within 2.2 times a target's extents of the target's
            // center on both axes. For example, a target at (0, 2.7) with extents 0.2 blocks x
            // from -0.44 to 0.44 and y from 2.26 to 3.14.
            float OtherX_Neg = OtherTransform.x - OtherSizeX * 2.2f;
            float OtherX_Posi = OtherTransform.x + OtherSizeX * 2.2f;
            float OtherY_Neg = OtherTransform.y - OtherSizeY * 2.2f;
            float OtherY_Posi = OtherTransform.y + OtherSizeY * 2.2f;
            if (Spawn_position.x >= OtherX_Neg && Spawn_position.x <= OtherX_Posi)
            {
                if (Spawn_position.y >= OtherY_Neg && Spawn_position.y <= OtherY_Posi)
                {
                    return false;
                }
            }
        }
        return true;
    }

    void DestroyAll_Children(Transform Parent)
    {
        foreach (Transform child in Parent)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Returns true if any direct child is active. Inactive children, or no children at all, give
    /// false.
    /// </summary>
    bool Check_Lances(Transform Parent)
    {
        bool Still_Alive = false;
        foreach (Transform child in Parent)
        {
            if (child.gameObject.activeSelf)
            {
                Still_Alive = true;
            }
        }
        return Still_Alive;
    }
    /// <summary>
    /// Zeroes both the target count and Player_Damage before returning to phase 1, then restarts
    /// target spawning with the delay chosen in Start.
    /// </summary>
    private IEnumerator Timer_Left(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Targets_spawned = 0;
        Player_Damage = 0;
        Combat_State = 1;
        Lance_Colliders.Clear();
        DestroyAll_Children(Lance_Parent.transform);
        StartCoroutine(Spawn_Target(target_spawn_rate));
    }

    /// <summary>
    /// Ramps the amplitude from A to B, then from B to C. elapsed grows by deltaTime / T per frame
    /// until it reaches T, so each half lasts T squared seconds while the lerp fraction elapsed / T
    /// runs from 0 to 1. With T at 0.5, each half takes 0.25 seconds.
    /// </summary>
    public IEnumerator CameraShake(float A, float B, float C, float T)
    {
        float elapsed = 0.0f;
        float rate = (1.0f / T);
        while (elapsed < T)
        {
            elapsed += Time.deltaTime * rate;
            CinemachineShake.m_AmplitudeGain = Mathf.Lerp(A, B, elapsed / T);
            yield return null;
        }

        elapsed = 0f;
        while (elapsed < T)
        {
            elapsed += Time.deltaTime * rate;
            CinemachineShake.m_AmplitudeGain = Mathf.Lerp(B, C, elapsed / T);
            yield return null;
        }
    }
}
