/*
 * Rolls one loot prefab per chest in Awake and returns it from ReturnLoot, which swaps in the ruby
 * prefab 4 times in 100 normally, or 8 in 100 when FloorManager reports the luck boost.
 */
using UnityEngine;

public class InitializeChest : MonoBehaviour
{
    public ChestClass chest;
    public GameObject[] loot;
    public GameObject ruby;

    void Awake()
    {
        chest = new ChestClass
        {
            Loot = loot[Random.Range(0, loot.Length)]
        };
    }

    public GameObject ReturnLoot(bool Midas_Curse) 
    {
        if (Midas_Curse) {
            // Skips the stored roll entirely, so loot must hold at least seven entries.
            return loot[6];
        }

        if (FloorManager.instance.ShareLuck_Boost()) {
            int Proba = Random.Range(1, 101);
            
            if (Proba <= 92) {
                return chest.Loot;
            } else {
                return ruby;
            }
        } else {
            int Proba = Random.Range(1, 101);

            if (Proba <= 96) {
                return chest.Loot;
            } else {
                return ruby;
            }
        }
    }
}
