/*
 * Builds a 5x5 grid of floor cell positions centred on the origin, then places a key, door, chest,
 * shop, trap and a floor-dependent number of enemies on random cells, parenting each under
 * DungeonRef. A cell is marked taken by overwriting its entry with Vector3.one, which every
 * placement method checks first. The centre cell is reserved for the player before anything else
 * is placed, and FloorManager.Start_Artifact_Open runs only after all placement.
 */
using UnityEngine;


public class FloorInitializer : MonoBehaviour
{
    public GameObject DungeonRef;
    public GameObject Chest;
    public GameObject Enemy;
    public GameObject Key;
    public GameObject Door;

    public GameObject Shop;
    public GameObject Trap;

    /// <summary>
    /// Row-major cell positions, top row (y = 2) first. Every cell has z = 0.1, so no real cell
    /// ever equals the Vector3.one "taken" marker.
    /// </summary>
    private Vector3[] FloorPos;

    /// <summary>
    /// Scratch values, used only while the grid is being built.
    /// </summary>
    private int x;
    private int y;



    private void Start()     
    {
        FloorPos = new Vector3[25];
        for (int i = 0; i < FloorPos.Length; i++) 
        {

            // Each block of five indices is one row, and x is offset so the row runs from -2 to 2.
            // For example, i = 7 gives y = 1, x = 0, and i = 12 gives (0, 0), the centre.
            if (i < 5)
            {
                y = 2;
                x = i - 2;
            }
            if(i >= 5 && i < 10)
            {
                y = 1;
                x = i - 7;
            }
            if (i >= 10 && i < 15)
            {
                y = 0;
                x = i - 12;
            }
            if (i >= 15 && i < 20)
            {
                y = -1;
                x = i - 17;
            }
            if (i >= 20 && i < 25)
            {
                y = -2;
                x = i - 22;
            }

            FloorPos[i] = new Vector3(x, y, 0.1f);
        }

        // Must run before the other placements so nothing spawns on the centre cell.
        PlayerInstantiate();

        
        KeyInstantiate();
        


    
        DoorInstantiate();
        ChestInstantiate();

        


        ShopInstantiate();
        TrapInstantiate();


        // Enemy counts are 3 for floors 0–7, 4 for floors 8–9, 5 for floors 10–19 and 6 from floor
        // 20 on. A negative floor spawns no enemies.
        if (FloorManager.CurrentFloor >= 0 && FloorManager.CurrentFloor < 5) {

            for (int i = 0; i < 3; i++) {
                EnemyInstantiate();
            }
        }

        if (FloorManager.CurrentFloor >= 5 && FloorManager.CurrentFloor < 8)
        {

            for (int i = 0; i < 3; i++)
            {
                EnemyInstantiate();
            }
        }

        if (FloorManager.CurrentFloor >= 8 && FloorManager.CurrentFloor < 10)
        {

            for (int i = 0; i < 4; i++)
            {
                EnemyInstantiate();
            }
        }

        if (FloorManager.CurrentFloor >= 10 && FloorManager.CurrentFloor < 13)
        {

            for (int i = 0; i < 5; i++)
            {
                EnemyInstantiate();
            }
        }

        if (FloorManager.CurrentFloor >= 13 && FloorManager.CurrentFloor < 20)
        {
            for (int i = 0; i < 5; i++)
            {
                EnemyInstantiate();
            }

           
        }

        if (FloorManager.CurrentFloor >= 20)
        {
            for (int i = 0; i < 6; i++)
            {
                EnemyInstantiate();
            }
        }



        // Requires a FloorManager on this same GameObject.
        gameObject.GetComponent<FloorManager>().Start_Artifact_Open();

    }



    void KeyInstantiate() {
        // The integer Range excludes its upper bound, so the index is 0–24.
        int random = Random.Range(0, FloorPos.Length);


        // If the cell is taken, the method retries by recursion. At most 12 of the 25 cells are
        // ever taken, so a free cell always remains.
        if (FloorPos[random] != Vector3.one)
        {
            Instantiate(Key, FloorPos[random], new Quaternion(0,0,0,0)).transform.SetParent(DungeonRef.transform);
            FloorPos[random] = Vector3.one;

        }
        else
        {
            KeyInstantiate();
        }
        
    }
    void PlayerInstantiate()
    {
        // Reserves the centre cell (0, 0) without instantiating anything.
        FloorPos[12] = Vector3.one;
    }

    void DoorInstantiate()
    {
        // Same retry-until-free pattern as KeyInstantiate.
        int random = Random.Range(0, FloorPos.Length);



        if (FloorPos[random] != Vector3.one)
        {
            Instantiate(Door, FloorPos[random], new Quaternion(0, 0, 0, 0)).transform.SetParent(DungeonRef.transform);
            FloorPos[random] = Vector3.one;

        }
        else
        {
            DoorInstantiate();
        }
    }

    void ChestInstantiate()
    {
        // Same retry-until-free pattern as KeyInstantiate.
        int random = Random.Range(0, FloorPos.Length);



        if (FloorPos[random] != Vector3.one)
        {
            Instantiate(Chest, FloorPos[random], new Quaternion(0, 0, 0, 0)).transform.SetParent(DungeonRef.transform);
            FloorPos[random] = Vector3.one;

        }
        else
        {
            ChestInstantiate();
        }
    }

    void EnemyInstantiate()
    {
        // Same retry-until-free pattern. It is called once per enemy, and each call takes a new
        // cell.
        int random = Random.Range(0, FloorPos.Length);


        if (FloorPos[random] != Vector3.one)
        {
            Instantiate(Enemy, FloorPos[random], new Quaternion(0, 0, 0, 0)).transform.SetParent(DungeonRef.transform);
            FloorPos[random] = Vector3.one;

        }
        else
        {
            EnemyInstantiate();
        }
    }

    void ShopInstantiate()
    {
        int random = Random.Range(0, FloorPos.Length);



        // Only one attempt is made, so if the chosen cell is taken, no shop appears on this floor.
        if (FloorPos[random] != Vector3.one)
        {
            Instantiate(Shop, FloorPos[random], new Quaternion(0, 0, 0, 0)).transform.SetParent(DungeonRef.transform);
            FloorPos[random] = Vector3.one;

        }
    }

    void TrapInstantiate()
    {
        int random = Random.Range(0, FloorPos.Length);



        // Only one attempt is made, so a taken cell means no trap on this floor.
        if (FloorPos[random] != Vector3.one)
        {
            Instantiate(Trap, FloorPos[random], new Quaternion(0, 0, 0, 0)).transform.SetParent(DungeonRef.transform);
            FloorPos[random] = Vector3.one;

        }
    }
}
