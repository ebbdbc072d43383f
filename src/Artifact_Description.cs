/*
 * Shows a chosen artifact's image, name and description in a popup and, on confirmation, adds it
 * to the inventory through FloorManager. Artifact_Display creates the popup and fills its hidden
 * references right after instantiating it, before Start runs, so Start can copy the artifact's
 * data into the text and image. Confirming reads FloorManager.instance.Ircels_Will_amount: at 1
 * the popup closes and one more pick stays open, and at 0 the floor advances and the scene fades
 * and reloads. In the EloShop scene the confirm button is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

///<summary> Artifact Description, handles the opening of the artifact and its functionality afterwards </summary>
public class Artifact_Description : MonoBehaviour
{
    [HideInInspector] public Artifact Artifact_Displayed;
    [HideInInspector] public TextMeshProUGUI Name;
    [HideInInspector] public TextMeshProUGUI Description;
    [HideInInspector] public Image Artifact_Image;
    public Button Exit;
    public GameObject Artifact_Selected;
    public Button Confirm_Choice;
    public GameObject ConfirmButton;
    [HideInInspector] public FloorManager FloorManager_ref;

    AudioSource Audio;
    public AudioClip ConfirmSound;
    [HideInInspector] public GameObject ArtifactSelectionRef;
    int Ircel_Will = 0;

    void Start()
    {
        Artifact_Image.sprite = Artifact_Displayed.Image;
        Name.text = Artifact_Displayed.Name;
        Description.text = Artifact_Displayed.Description;
        if (SceneManager.GetActiveScene().name == "EloShop")
        {
            ConfirmButton.gameObject.SetActive(false);
        }
        Audio = GetComponent<AudioSource>();
    }

    public void Close_Item()
    {
        StartCoroutine(Scale_Item(gameObject, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0.3f, 1f, true));
        StartCoroutine(WaitToDestroy(.3f));
    }

    /// <summary>
    /// Lerps localScale in steps of deltaTime times rate. With time 0.3 and Speed 1, rate is about
    /// 3.33, so i passes 1 after roughly 0.3 seconds. Backwards swaps the ends, which is how
    /// Close_Item shrinks from 1 to 0 with the same arguments an opening uses.
    /// </summary>
    public IEnumerator Scale_Item(GameObject Object, Vector3 a, Vector3 b, float time, float Speed, bool Backwards)
    {
        float i = 0f;
        float rate = (1f / time) * Speed;

        while (i < 1)
        {
            i += Time.deltaTime * rate;
            if (Backwards == false)
            {
                Object.transform.localScale = Vector3.Lerp(a, b, i);
            }
            else
            {
                Object.transform.localScale = Vector3.Lerp(b, a, i);
            }
            yield return null;

        }
    }


    IEnumerator WaitToDestroy(float Time_delay)
    {
        yield return new WaitForSeconds(Time_delay);
    }

    public void Button_Pressed()
    {
        Audio.PlayOneShot(ConfirmSound);
        NextFloor();
    }

    /// <summary>
    /// Values other than 0 and 1 match neither branch, and confirming then does nothing. With 1,
    /// the decrement to 0 sends the next confirmation on another card into the floor-advancing
    /// branch.
    /// </summary>
    private void NextFloor()
    {
        if (FloorManager.instance.Ircels_Will_amount == 1)
        {
            FloorManager_ref.Add_Artifact_To_Inventory(Artifact_Displayed);
            Close_Item();
            Artifact_Selected.SetActive(false);
            FloorManager.instance.Ircels_Will_amount = FloorManager.instance.Ircels_Will_amount - 1;
        }
        else if (FloorManager.instance.Ircels_Will_amount == 0)
        {
            FloorManager_ref.Add_Artifact_To_Inventory(Artifact_Displayed);
            FloorManager_ref.Update_Floor(FloorManager_ref.Share_Floor() + 1);
            Close_Item();
            Artifact_Selected.SetActive(false);
            StartCoroutine(WaitEndOfAudio(ConfirmSound.length));
        }
    }
    public IEnumerator WaitEndOfAudio(float AudioLength)
    {
        FloorManager_ref.FadeToBlack.GetComponent<Image>().raycastTarget = true;
        FloorManager_ref.FadeToBlack.GetComponent<Animator>().SetBool("CloseAnimation", true);
        FloorManager_ref.FadeToBlack.GetComponent<Image>().color = new Color(1f,1f,1f,1f);
        // Waits until just before the confirm sound ends. The fade image was first made opaque and
        // set as a raycast target, so it takes clicks on whatever lies behind it.
        yield return new WaitForSeconds(AudioLength - 0.1f);
        SceneManager.LoadScene("Basic_Scene");
    }
}
