using UnityEngine;

public class BossLoot : MonoBehaviour
{
    public Rewards[] Possible_Rewards;
    public Rewards_Image[] Rewards_Images;

    // Each reward image gets a reward drawn from the possible ones and flies out on its own path
    void Start()
    {
        for (int i = 0; i < Rewards_Images.Length; i++)
        {
            Rewards_Images[i].RewardChosen = Possible_Rewards[Random.Range(0, Possible_Rewards.Length)];
            Rewards_Images[i].Spawn_Loot(i);
        }
    }
}
