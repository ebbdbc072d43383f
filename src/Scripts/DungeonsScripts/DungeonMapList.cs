/*
 * Spawns ten empty child objects under this transform, stacked upward at random horizontal
 * offsets.
 */
using UnityEngine;

public class DungeonMapList : MonoBehaviour
{
    private int DungeonCount;
    private float Ypos = 500;


    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
      
        // DungeonCount persists between frames, so this fills only on the first frame, with Y
        // running 500, 1100 and up to 5900.
        while (DungeonCount < 10)
        {
            GameObject Dungeon = new GameObject();
            float random = Random.Range(-500f, 450f);
            Dungeon.transform.SetParent(transform);
            Dungeon.transform.localPosition = new Vector3(random,Ypos,0);
            Ypos = (Ypos + 600);
            
            DungeonCount = DungeonCount + 1;
        }
    }
}
