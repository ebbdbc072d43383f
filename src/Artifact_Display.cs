/*
 * Renders one offered artifact card and opens its description popup when used. Artifact_Selection
 * sets Artifact_Chosen, Parent_Canvas, FloorManager_ref and ArtifactSelection. Open_Description
 * passes these on to a new Artifact_Description instance, moves it onto the canvas and scales it
 * in.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


///<summary>Displays one of the randomly chosen artifacts and opens its description. </summary>

public class Artifact_Display : MonoBehaviour
{
    [HideInInspector] public Image Image_Disp;
    [HideInInspector] public TextMeshProUGUI Name;
    public Artifact Artifact_Chosen;
    [HideInInspector] public GameObject Artifact_Description;
    [Header("Scene Script Reference")]
    [Space(3)]
    public FloorManager FloorManager_ref;
    public GameObject Parent_Canvas;
    [HideInInspector] public GameObject ArtifactSelection;

    /// <summary>
    /// Copies the sprite and name every frame, so an artifact assigned after this card's Start
    /// still shows.
    /// </summary>
    void Update()
    {
        Image_Disp.sprite = Artifact_Chosen.Image;
        Name.text = Artifact_Chosen.Name;
    }

    public void Open_Description()
    {
        GameObject Instance = Instantiate(Artifact_Description, transform); //Used cause lets us intantiate into a gameobject  
        Instance.GetComponent<Artifact_Description>().Artifact_Displayed = Artifact_Chosen;
        Instance.GetComponent<Artifact_Description>().FloorManager_ref = FloorManager_ref;
        Instance.GetComponent<Artifact_Description>().Artifact_Selected = gameObject;
        Instance.GetComponent<Artifact_Description>().ArtifactSelectionRef = ArtifactSelection;
        // Reparenting moves the popup onto the canvas, so the zero localPosition centres it there
        // rather than on the card.
        Instance.transform.SetParent(Parent_Canvas.transform);
        Instance.transform.localPosition = new Vector3(0f, 0f, 0f);

        StartCoroutine(Scale_Item(Instance, new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0.3f, 1f, false));
    }

    /// <summary>
    /// Same scale lerp as in Artifact_Description; here it runs forward, growing the popup from 0
    /// to 1 in about 0.3 seconds.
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
}
