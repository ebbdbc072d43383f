/*
 * Sets up a boss fight. Awake builds the boss's stats from the current dungeon number and fills
 * the name and HP widgets. From then on the HP slider, not N_Boss.Hp, holds the remaining health.
 * Bomb hits lower that slider after a delay and shake the camera. Update turns a slider at zero
 * into a single XP award and the end of the dungeon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Cinemachine;

public class Initialize_Boss : MonoBehaviour
{
    public Boss_Class N_Boss;
    public TextMeshProUGUI Boss_Name;
    public UnityEngine.UI.Slider Boss_HP_Slider;
    public UnityEngine.UI.Slider Boss_HP_Juice;
    public TextMeshProUGUI Boss_HP;
    private bool DoOnce;
    public ParticleSystem BombParticle;
    public CinemachineVirtualCamera CamCMV;
     CinemachineBasicMultiChannelPerlin CinemachineShake;
    private float ShakeAmount;
    public float CurrentShake;

    void Awake()
    {
        DoOnce = true;

        N_Boss = new Boss_Class();
        N_Boss.Name = "Morvain le Fleau";
        // Stats grow linearly with the dungeon number: for dungeon 3, HP is 15*3+500 = 545 and
        // damage is 4*3+30 = 42.
        N_Boss.Hp = (15 * FloorManager.instance.ShareCurrentDungeon()) + 500;
        N_Boss.Damage = (4 * FloorManager.instance.ShareCurrentDungeon()) + 30;

        Boss_Name.text = N_Boss.Name;

        Boss_HP_Slider.minValue = 0;
        // Both sliders start full at the boss's HP, and N_Boss.Hp then stays fixed as the maximum
        // shown after the slash.
        Boss_HP_Juice.maxValue = N_Boss.Hp;
        Boss_HP_Juice.value = N_Boss.Hp;
        Boss_HP_Slider.maxValue = N_Boss.Hp;
        Boss_HP_Slider.value = N_Boss.Hp;

        Boss_HP.text = Boss_HP_Slider.value + " / " + N_Boss.Hp + " Hp";
    }

    private void Start()
    {
        CinemachineShake = CamCMV.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        // ShakeAmount is never assigned in this class, so it keeps 0 and the camera starts with no
        // noise.
        CinemachineShake.m_AmplitudeGain = ShakeAmount;
    }

    void Update()
    {

        CurrentShake = CinemachineShake.m_AmplitudeGain;

        Boss_HP.text = Boss_HP_Slider.value + " / " + N_Boss.Hp + " Hp";

        // DoOnce stops the XP award and EndofDungeon from repeating on every frame the slider
        // stays at zero.
        if(Boss_HP_Slider.value <= 0 && DoOnce == true)
        { 

            if(FloorManager.instance.ShareXP_Boost())
            {
                // With the XP boost, dungeon 3 gives (int)(20*3*1.2) = 72 XP instead of 60.
                FloorManager.instance.Update_XP((int)(20 * FloorManager.instance.ShareCurrentDungeon() * 1.2));
            }
            else
            {
            FloorManager.instance.Update_XP(FloorManager.instance.ShareCurrentDungeon() * 20);
            }

            DoOnce = false;

            FloorManager.instance.EndofDungeon();
        }

    }

    public int BossDmg()
    {
        return N_Boss.Damage;
    }

    public void Deal_Bomb_Dmg(int Bomb_Dmg)
    {
        // The explosion effect appears at once, offset 0.1 along -z, while the damage itself waits
        // in BombDelay.
        Instantiate(BombParticle,transform.position + new Vector3(0,0,-0.1f),Quaternion.Euler(-90,180,0));
        StartCoroutine(BombDelay(Bomb_Dmg));
    }

    public IEnumerator BombDelay(int Damage)
    {
        // HP drops 1.4 s after the effect appears. The slider clamps at its minimum of 0, so
        // Update sees a value at or below zero on the next frame.
        yield return new WaitForSeconds(1.4f);
        print(Damage);
        Boss_HP_Slider.value = Boss_HP_Slider.value - Damage;

        // Ramps the shake from its current gain up to 4 and then back down to 0.
        StartCoroutine(CameraShake(CurrentShake,4f,0,0.5f));


    }

    public IEnumerator CameraShake(float A, float B ,float C, float T)
    {
        // rate is 1/T, so each leg takes about T seconds: with T = 0.5, rate is 2 and the whole
        // shake lasts about one second. Mathf.Lerp clamps t, so the final steps land exactly on B
        // and then C.
        var elapsed = 0f;
        var rate = 1/T;

        while(elapsed < 1f)
        {
            elapsed += Time.deltaTime * rate;
            CinemachineShake.m_AmplitudeGain =  Mathf.Lerp(A,B,elapsed);
            yield return null;
        }

         elapsed = 0f;
        while(elapsed < 1f)
        {
            elapsed += Time.deltaTime * rate;
            CinemachineShake.m_AmplitudeGain =  Mathf.Lerp(B,C,elapsed);
            yield return null;
        }

    }
}
