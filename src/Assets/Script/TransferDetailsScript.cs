/*
 * Carries the player's health, damage and gold between two alternating test scenes. Static fields
 * outlive the scene change: Update_Transfer stores the stats as strings, raises the level counter
 * and loads the other scene. The next instance's Start then rebuilds a Player from those strings.
 * The buttons change the stats in steps of five, and Update copies them into the UI text every
 * frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TransferDetailsScript : MonoBehaviour
{
    /// <summary>
    /// Static list that grows by one artifact on every Start after level 1; nothing here clears it.
    /// </summary>
    private static List<Artifact> Artif = new List<Artifact>();

    private static int Current_Level = 1;  //static represent a variable that is unique and never destroyed
    
    public Artifact AddArti;

    public Text Current_Level_text;

    private static string HP;
    public Text Player_Input_HP;

    private static string DMG;
    public Text Player_Input_Damage;

    private static string GOLD;
    public Text Player_Input_Gold;

    public Player player_Chara;

    public GameObject Player_Ref;

    // Start is called before the first frame update
    void Start()
    {
            Current_Level_text.text = "Level " + Current_Level;

            player_Chara = new Player(20, 10, 0); // playerclass and enter hp + dmg + gold

            // Level 1 means no transfer has happened yet, so the constructor defaults are shown.
            // Any higher level implies Update_Transfer already filled HP, DMG and GOLD, which
            // int.Parse needs.
            if (Current_Level == 1)
            {
                Player_Input_HP.text = player_Chara.Hp.ToString();
                Player_Input_Damage.text = player_Chara.Dmg.ToString();
                Player_Input_Gold.text = player_Chara.Gold.ToString();
            }
            else
            {
                player_Chara.Hp = int.Parse(HP);
                player_Chara.Dmg = int.Parse(DMG);
                player_Chara.Gold = int.Parse(GOLD);

                Player_Input_HP.text = player_Chara.Hp.ToString();
                Player_Input_Damage.text = player_Chara.Dmg.ToString();
                Player_Input_Gold.text = player_Chara.Gold.ToString();

                //artifact
                Artif.Add(AddArti);

                print(Artif.Count);
            }
    }

    // Update is called once per frame
    void Update()
    {
        Player_Input_HP.text = player_Chara.Hp.ToString();
        Player_Input_Damage.text = player_Chara.Dmg.ToString();
        Player_Input_Gold.text = player_Chara.Gold.ToString();
    }

    public void Update_Transfer()
    {
        //static transfer variables to the next room
        HP = player_Chara.Hp.ToString();
        DMG = player_Chara.Dmg.ToString();
        GOLD = player_Chara.Gold.ToString();
        // In any scene other than the two test scenes, the stats are still stored and the level
        // still rises, but no scene is loaded.
        Current_Level++;   //level increments

        if (SceneManager.GetActiveScene().name == "Scene_Test1")
        {
            SceneManager.LoadScene("Scene_Test2");
        }
        else if (SceneManager.GetActiveScene().name == "Scene_Test2")
        {
            SceneManager.LoadScene("Scene_Test1");
        }
    }

    /// <summary>
    /// Each button step is 5 with no bounds, so values can go below zero.
    /// </summary>
    public void Increase_HP()
    {
        player_Chara.Hp += 5;
    }

    public void Decrease_HP()
    {
        player_Chara.Hp -= 5;
    }

    public void Increase_Dmg()
    {
        player_Chara.Dmg += 5;
    }

    public void Decrease_Dmg()
    {
        player_Chara.Dmg -= 5;
    }

    public void Increase_Gold()
    {
        player_Chara.Gold += 5;
    }

    public void Decrease_Gold()
    {
        player_Chara.Gold -= 5;
    }

}
