/*
 * Keeps the player's artifacts in static lists that persist across scene loads. After an artifact
 * is added, it waits 0.3 seconds and then reloads Basic_Scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;



public class Level_Manager : MonoBehaviour
{
    static List<Artifact> Player_Artifacts = new List<Artifact>();
    static List<Item> Player_Items = new List<Item>(); 

    public void Add_Artifact(Artifact current_artifact)
    {
        Player_Artifacts.Add(current_artifact);
        LoadNextLevel();
 
    }

    public void LoadNextLevel()
    {
        StartCoroutine(WaitToLoad(0.3f));
    }

    IEnumerator WaitToLoad(float Time_delay)
    {
        yield return new WaitForSeconds(Time_delay);
        // On floor 4 nothing is loaded, so the current scene stays.
        if (FloorManager.CurrentFloor != 4)
        {
            SceneManager.LoadScene("Basic_Scene");
        }
      
    }




}
