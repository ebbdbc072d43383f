/*
 * Steps a tutorial panel through a sequence of rule images. Start shows the first image; after six
 * seconds the tap prompt appears and clicks are accepted, and each Button_Clicked then raises
 * Progression_Tutorial by one. Update watches that counter and, for steps 2 to 24, runs the
 * matching part once, guarded by its PartNActif flag, which swaps in the next image. Step 23 adds
 * a pointing finger, and step 24 hides it and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TMPro;

public class Tutorial_Script : MonoBehaviour
{
    /// <summary>
    /// Set once by Tutorial_Part1 and never cleared, so after the first six seconds every click
    /// advances.
    /// </summary>
    bool CanAdvance;

    public Image ImageTutorial;

    public Sprite Finger;
    public GameObject Tap_Screen;
    public GameObject PointingFinger;

    /// <summary>
    /// Needs at least 23 sprites: step n shows index n - 1 for n up to 23.
    /// </summary>
    public Sprite[] Different_Rules;

    /// <summary>
    /// Current step, starting at 1; values above 24 match no part.
    /// </summary>
    int Progression_Tutorial;
    
    /// <summary>
    /// One flag per step, so its part runs only on the first frame the counter holds that value.
    /// </summary>
    bool Part2Actif;
    bool Part3Actif;
    bool Part4Actif;
    bool Part5Actif;
    bool Part6Actif;
    bool Part7Actif;
    bool Part8Actif;
    bool Part9Actif;
    bool Part10Actif;
    bool Part11Actif;
    bool Part12Actif;
    bool Part13Actif;
    bool Part14Actif;
    bool Part15Actif;
    bool Part16Actif;
    bool Part17Actif;
    bool Part18Actif;
    bool Part19Actif;
    bool Part20Actif;
    bool Part21Actif;
    bool Part22Actif;
    bool Part23Actif;
    bool Part24Actif;

    // Start is called before the first frame update
    void Start()
    {
        // Finger and tap prompt start hidden, so only the first rule image shows.
        PointingFinger.SetActive(false);
        CanAdvance = false;
        Tap_Screen.SetActive(false);
        Progression_Tutorial = 1;

        ImageTutorial.sprite = Different_Rules[0];

        StartCoroutine(Tutorial_Part1());
    }

    /// <summary>
    /// Runs once from Start; nothing else in this class enables advancing.
    /// </summary>
    IEnumerator Tutorial_Part1()
    {
        // Until this wait ends, Button_Clicked ignores clicks.
        yield return new WaitForSeconds(6f);

        Tap_Screen.SetActive(true);

        CanAdvance = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame acts only on the current counter value. Example: after the third accepted
        // click the counter is 4, so Tutorial_Part4 runs once and shows Different_Rules[3].
        if (Progression_Tutorial == 2 && Part2Actif == false)
        {
            Tutorial_Part2();
        }

        if (Progression_Tutorial == 3 && Part3Actif == false)
        {
            Tutorial_Part3();
        }

        if (Progression_Tutorial == 4 && Part4Actif == false)
        {
            Tutorial_Part4();
        }

        if (Progression_Tutorial == 5 && Part5Actif == false)
        {
            Tutorial_Part5();
        }

        if (Progression_Tutorial == 6 && Part6Actif == false)
        {
            Tutorial_Part6();
        }

        if (Progression_Tutorial == 7 && Part7Actif == false)
        {
            Tutorial_Part7();
        }

        if (Progression_Tutorial == 8 && Part8Actif == false)
        {
            Tutorial_Part8();
        }

        if (Progression_Tutorial == 9 && Part9Actif == false)
        {
            Tutorial_Part9();
        }

        if (Progression_Tutorial == 10 && Part10Actif == false)
        {
            Tutorial_Part10();
        }

        if (Progression_Tutorial == 11 && Part11Actif == false)
        {
            Tutorial_Part11();
        }

        if (Progression_Tutorial == 12 && Part12Actif == false)
        {
            Tutorial_Part12();
        }

        if (Progression_Tutorial == 13 && Part13Actif == false)
        {
            Tutorial_Part13();
        }

        if (Progression_Tutorial == 14 && Part14Actif == false)
        {
            Tutorial_Part14();
        }

        if (Progression_Tutorial == 15 && Part15Actif == false)
        {
            Tutorial_Part15();
        }

        if (Progression_Tutorial == 16 && Part16Actif == false)
        {
            Tutorial_Part16();
        }

        if (Progression_Tutorial == 17 && Part17Actif == false)
        {
            Tutorial_Part17();
        }

        if (Progression_Tutorial == 18 && Part18Actif == false)
        {
            Tutorial_Part18();
        }

        if (Progression_Tutorial == 19 && Part19Actif == false)
        {
            Tutorial_Part19();
        }

        if (Progression_Tutorial == 20 && Part20Actif == false)
        {
            Tutorial_Part20();
        }

        if (Progression_Tutorial == 21 && Part21Actif == false)
        {
            Tutorial_Part21();
        }

        if (Progression_Tutorial == 22 && Part22Actif == false)
        {
            Tutorial_Part22();
        }

        if (Progression_Tutorial == 23 && Part23Actif == false)
        {
            Tutorial_Part23();
        }

        if (Progression_Tutorial == 24 && Part24Actif == false)
        {
            Tutorial_Part24();
        }
    }

    void Tutorial_Part2()
    {
        Part2Actif = true;

        // The tap prompt shows only with the first image and is hidden once the player advances.
        Tap_Screen.SetActive(false);
        ImageTutorial.sprite = Different_Rules[1];
    }

    void Tutorial_Part3()
    {
        // Parts 3 to 22 differ only in their flag and image index.
        Part3Actif = true;
        ImageTutorial.sprite = Different_Rules[2];
    }

    void Tutorial_Part4()
    {
        Part4Actif = true;
        ImageTutorial.sprite = Different_Rules[3];
    }

    void Tutorial_Part5()
    {
        Part5Actif = true;
        ImageTutorial.sprite = Different_Rules[4];
    }

    void Tutorial_Part6()
    {
        Part6Actif = true;
        ImageTutorial.sprite = Different_Rules[5];
    }

    void Tutorial_Part7()
    {
        Part7Actif = true;
        ImageTutorial.sprite = Different_Rules[6];
    }

    void Tutorial_Part8()
    {
        Part8Actif = true;
        ImageTutorial.sprite = Different_Rules[7];
    }

    void Tutorial_Part9()
    {
        Part9Actif = true;
        ImageTutorial.sprite = Different_Rules[8];
    }

    void Tutorial_Part10()
    {
        Part10Actif = true;
        ImageTutorial.sprite = Different_Rules[9];
    }

    void Tutorial_Part11()
    {
        Part11Actif = true;
        ImageTutorial.sprite = Different_Rules[10];
    }

    void Tutorial_Part12()
    {
        Part12Actif = true;
        ImageTutorial.sprite = Different_Rules[11];
    }

    void Tutorial_Part13()
    {
        Part13Actif = true;
        ImageTutorial.sprite = Different_Rules[12];
    }

    void Tutorial_Part14()
    {
        Part14Actif = true;
        ImageTutorial.sprite = Different_Rules[13];
    }

    void Tutorial_Part15()
    {
        Part15Actif = true;
        ImageTutorial.sprite = Different_Rules[14];
    }

    void Tutorial_Part16()
    {
        Part16Actif = true;
        ImageTutorial.sprite = Different_Rules[15];
    }

    void Tutorial_Part17()
    {
        Part17Actif = true;
        ImageTutorial.sprite = Different_Rules[16];
    }

    void Tutorial_Part18()
    {
        Part18Actif = true;
        ImageTutorial.sprite = Different_Rules[17];
    }

    void Tutorial_Part19()
    {
        Part19Actif = true;
        ImageTutorial.sprite = Different_Rules[18];
    }

    void Tutorial_Part20()
    {
        Part20Actif = true;
        ImageTutorial.sprite = Different_Rules[19];
    }

    void Tutorial_Part21()
    {
        Part21Actif = true;
        ImageTutorial.sprite = Different_Rules[20];
    }

    void Tutorial_Part22()
    {
        Part22Actif = true;
        ImageTutorial.sprite = Different_Rules[21];
    }

    void Tutorial_Part23()
    {
        // The finger appears only for this step and is hidden again by Tutorial_Part24.
        PointingFinger.SetActive(true);
        Part23Actif = true;
        ImageTutorial.sprite = Different_Rules[22];
    }

    void Tutorial_Part24()
    {
        PointingFinger.SetActive(false);
        Part24Actif = true;
        // Step 24 shows no new image; it only closes the panel.
        Close();
    }

    public void Button_Clicked()
    {
        // Clicks keep counting after step 24 until the object is destroyed.
        if (CanAdvance == true)
        {
            Progression_Tutorial++;
        }
    }

    public void Close()
    {
        // Starts FloorManager's scaling coroutine on this object and destroys the object 0.3
        // seconds later, matching the 0.3f passed to Scale_Item. Destroying the object also stops
        // coroutines running on it.
        StartCoroutine(FloorManager.instance.Scale_Item(gameObject, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0.3f, 1f, true));

        StartCoroutine(WaitToDestroy(gameObject, .3f));

    }

    /// <summary>
    /// Delayed destroy used by Close.
    /// </summary>
    IEnumerator WaitToDestroy(GameObject Destroyed, float Time_delay)
    {
        yield return new WaitForSeconds(Time_delay);

        Destroy(Destroyed);
    }
}
