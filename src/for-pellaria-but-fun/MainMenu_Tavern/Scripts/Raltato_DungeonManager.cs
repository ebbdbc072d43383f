/*
 * Loads the scene named Basic_Scene, replacing the current scene, when LoadForteress is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement; 

//Load Scènes Mall

public class Raltato_DungeonManager : MonoBehaviour
{
    public void LoadForteress()
    {
        SceneManager.LoadScene("Basic_Scene");
    }

    public void LoadMoutain()
    {
    }

    public void LoadTemple()
    {
    }
}
