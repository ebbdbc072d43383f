/*
 * Loads the EloShop scene by name, replacing the current scene, when OpenGame is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Start_game_Script : MonoBehaviour
{
    public GameObject Master_Mobile;
    public Animator FTB_Animator;

    public void OpenGame()
    {
		SceneManager.LoadScene("EloShop");
	}
}
