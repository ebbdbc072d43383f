/*
 * Builds and clears a dungeon map of entries in left, middle or right columns, each paired with a
 * background tile. The three Spawn methods share one sequence: instantiate, parent to
 * DungeonParents, hand over the floor manager and container, then pass column and index. Batch
 * methods pick random columns, forcing the middle column at fixed indices. Update keeps the
 * background container at the dungeon container's position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// ExecuteInEditMode makes Start and Update run in the editor too, so backgrounds follow the
/// dungeons outside play mode.
/// </summary>
[ExecuteInEditMode]
public class MapController : MonoBehaviour
{
    [Header("Dungeon Images")]
    //Scripts Reference
    public FloorManager FloorMana_Ref;

    //Game Objects Reference
    public GameObject    DungeonPrefab;
    public GameObject    DungeonParents;
    [Space(3)]
    [Header("Background Images")]
    //Background
    public GameObject Background_Prefab;
    public GameObject Background_Parents;

    private void Start()
    {
        foreach (Transform item in DungeonParents.transform)
        {
            item.gameObject.GetComponent<Dungeon_Prefab>().FloorManaRef = FloorMana_Ref;
        }
    }

    public void Spawn_Left()
    {
        GameObject InitialSpawn = Instantiate(DungeonPrefab, transform);
        InitialSpawn.transform.SetParent(DungeonParents.transform);
        InitialSpawn.GetComponent<Dungeon_Prefab>().FloorManaRef = FloorMana_Ref;
        InitialSpawn.GetComponent<Dungeon_Prefab>().Parent = DungeonParents;
        // Column 1 is left. The index is childCount - 1 because the new entry was just appended
        // last, so the first entry gets 0.
        InitialSpawn.GetComponent<Dungeon_Prefab>().Dungeon_spawned(1, DungeonParents.transform.childCount -1);

        //Spawn Background IMG
        GameObject BG_Spawn = Instantiate(Background_Prefab, transform);
        BG_Spawn.transform.SetParent(Background_Parents.transform);
        // Each tile adds 500 units of height; batch spawns later overwrite this with the dungeon
        // container's size.
        Background_Parents.GetComponent<RectTransform>().sizeDelta = Background_Parents.GetComponent<RectTransform>().sizeDelta + new Vector2(0, 500f);
    }

    public void Spawn_Middle()
    {
        GameObject InitialSpawn = Instantiate(DungeonPrefab, transform);
        InitialSpawn.transform.SetParent(DungeonParents.transform);
        InitialSpawn.GetComponent<Dungeon_Prefab>().FloorManaRef = FloorMana_Ref;
        InitialSpawn.GetComponent<Dungeon_Prefab>().Parent = DungeonParents;
        InitialSpawn.GetComponent<Dungeon_Prefab>().Dungeon_spawned(2, DungeonParents.transform.childCount - 1);

        //Spawn Background IMG
        GameObject BG_Spawn = Instantiate(Background_Prefab, transform);
        BG_Spawn.transform.SetParent(Background_Parents.transform);
        Background_Parents.GetComponent<RectTransform>().sizeDelta = Background_Parents.GetComponent<RectTransform>().sizeDelta + new Vector2(0, 500f);
    }

    public void Spawn_Right()
    {
        GameObject InitialSpawn = Instantiate(DungeonPrefab, transform);
        InitialSpawn.transform.SetParent(DungeonParents.transform);
        InitialSpawn.GetComponent<Dungeon_Prefab>().FloorManaRef = FloorMana_Ref;
        InitialSpawn.GetComponent<Dungeon_Prefab>().Parent = DungeonParents;
        InitialSpawn.GetComponent<Dungeon_Prefab>().Dungeon_spawned(3, DungeonParents.transform.childCount - 1);

        //Spawn Background IMG
        GameObject BG_Spawn = Instantiate(Background_Prefab, transform);
        BG_Spawn.transform.SetParent(Background_Parents.transform);
        Background_Parents.GetComponent<RectTransform>().sizeDelta = Background_Parents.GetComponent<RectTransform>().sizeDelta + new Vector2(0, 500f);
    }

    public void RemoveAll()
    {
        // The outer loop repeats the foreach pass until no children remain, so removal completes
        // even if one pass misses some. DestroyImmediate removes them at once, also in edit mode.
        while (DungeonParents.transform.childCount > 0)
        {
            foreach (Transform child in DungeonParents.transform)
            {
                DestroyImmediate(child.gameObject);
            }
        }
        DungeonParents.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 400);

        while (Background_Parents.transform.childCount > 0)
        {
            foreach (Transform child in Background_Parents.transform)
            {
                DestroyImmediate(child.gameObject);
            }
        }
        Background_Parents.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 400);
    }

    public void Spawn_X_Amount(int Amount)
    {
        // Only the floor manager's list is cleared. Entries already under DungeonParents stay, and
        // the batch is appended after them.
        FloorMana_Ref.AllDungeons.Clear();
        while (Amount > 0)
        {
            int Rand = Random.Range(1, 4);
            // The first entry and the one at index 49 always go in the middle column; otherwise
            // each column has a one in three chance.
            if (DungeonParents.transform.childCount == 49 || DungeonParents.transform.childCount == 0) { Spawn_Middle(); }
            else if (Rand == 1) { Spawn_Left(); } 
            else if (Rand == 2) { Spawn_Middle(); }
            else if (Rand == 3) { Spawn_Right(); }
            Amount--;
        }
        Background_Parents.GetComponent<RectTransform>().sizeDelta = DungeonParents.GetComponent<RectTransform>().sizeDelta;
    }

    private void Update()
    {
        // Copying every frame keeps backgrounds aligned while the dungeon container scrolls.
        Background_Parents.GetComponent<RectTransform>().anchoredPosition = DungeonParents.GetComponent<RectTransform>().anchoredPosition;
    }

    public void Test()
    {
        gameObject.GetComponent<Test_Level_name>().ChangeNames(DungeonParents.transform.childCount);

        for (int i = 0; i < DungeonParents.transform.childCount; i++)
        {
            DungeonParents.transform.GetChild(i).GetComponent<Dungeon_Prefab>().DungeonName.text = gameObject.GetComponent<Test_Level_name>().All_Names[i];
            DungeonParents.transform.GetChild(i).GetComponent<Dungeon_Prefab>().UpdateDungeonVis();
        }   
    }

    public IEnumerator SpawnXAmountInGame(int Amount)
    {
        while (Amount > 0)
        {
            int Rand = Random.Range(1, 4);
            // In-game spawns force the middle column at every multiple of 50: indices 0, 50, 100
            // and so on.
            if (DungeonParents.transform.childCount % 50 == 0)  { Spawn_Middle();   }
            else if (Rand == 1)                                 { Spawn_Left();     }
            else if (Rand == 2)                                 { Spawn_Middle();   }
            else if (Rand == 3)                                 { Spawn_Right();    }

            // The newest child is the one just spawned; CreateNewName does not add its name to
            // All_Names.
            DungeonParents.transform.GetChild(DungeonParents.transform.childCount - 1).GetComponent<Dungeon_Prefab>().DungeonName.text = GetComponent<Test_Level_name>().CreateNewName();
            DungeonParents.transform.GetChild(DungeonParents.transform.childCount - 1).GetComponent<Dungeon_Prefab>().UpdateDungeonVis();

            Amount--;
            yield return new WaitForSeconds(0.1f);
        }
        Background_Parents.GetComponent<RectTransform>().sizeDelta = DungeonParents.GetComponent<RectTransform>().sizeDelta;
    }
}
