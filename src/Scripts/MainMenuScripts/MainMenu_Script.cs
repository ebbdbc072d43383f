/*
 * Switches the main menu between the tavern view and the hero panel by toggling the hero object
 * and by playing or rewinding the legacy Animation components cached in Start.
 */
using UnityEngine;

public class MainMenu_Script : MonoBehaviour
{
    public GameObject Tavern_Ref;
    Animation Tav_Animator;
    public GameObject Hero_Ref;
    Animation Hero_Animator;

    public GameObject Shop_Ref;
    public GameObject Leaderboard_Ref;
    public GameObject Clans_Ref;
    public GameObject Dungeons;
    // Start is called before the first frame update
    void Start()
    {
        Tavern_Ref.SetActive(true);
        Hero_Ref.SetActive(false);
        Tav_Animator = Tavern_Ref.GetComponent<Animation>();
        Hero_Animator = Hero_Ref.GetComponent<Animation>();
    }

    public void Open_Hero()
    {
        // Activated before playing, since components on an inactive object do not run.
        Hero_Ref.SetActive(true);
        Tavern_Ref.GetComponent<Animator>().enabled = true;
        Hero_Ref.GetComponent<Animator>().enabled = true;
        Tav_Animator.Play();
        Hero_Animator.Play();
    }
    public void Close_Hero()
    {
        Tavern_Ref.GetComponent<Animator>().enabled = true;
        Hero_Ref.GetComponent<Animator>().enabled = true;
        // Both clips return to their start before the hero panel is hidden.
        Tav_Animator.Rewind();
        Hero_Animator.Rewind();
        Hero_Ref.SetActive(false);
    }
    

}
