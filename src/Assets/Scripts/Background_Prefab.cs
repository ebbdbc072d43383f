/*
 * Decorates one background tile with up to two randomly chosen scenery sprites when the object
 * starts. Start rolls 0 to 99 to pick a layout family and places the first image. It then either
 * hides the second image or places it with a sprite and offset tied to that family. Every
 * placement goes through SizeImageCorrectly, and the choice is made once per instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Background_Prefab : MonoBehaviour
{
    public Image LifeImage1, LifeImage2;

    public Sprite   EmptyLake, Mountain_TwoTrees, MountainRange, MountainRiver_Left, MountainRiver_LeftVillage, MountainRiver_Right, MountainRiver_RightVillage, Moutain_Trees,
                    RiverRight_2Trees, Small_Village, Town_Lake, Town_Lake_Left, Town_Lake_Right, Town_Trees;

    public string Formation;

    void Start()
    {
        // Integer Random.Range excludes the upper bound, so Rand is 0 to 99 and each branch's
        // share equals its width. Rolls 1 to 9 give 9%, 10 to 24 and 65 to 79 give 15% each, 25 to
        // 44 gives 20%, and the ranges from 45 to 99 give 10% each. The 25 to 44, 80 to 89 and 90
        // to 99 branches use a fixed second sprite and hide it on a coin flip.
        int Rand = UnityEngine.Random.Range(0, 100);

        // A roll of 0 (1% of tiles) hides both images and leaves the tile bare. This test comes
        // first, so the next branch, though written from 0, only ever sees 1 to 9.
        if      (Rand == 0)                         { LifeImage1.gameObject.SetActive(false); LifeImage2.gameObject.SetActive(false); return; }

        else if (Rand >= 0 && Rand < 10)            //Empty Left End
        {SizeImageCorrectly(LifeImage1, EmptyLake, new Vector2(-211, -100));   if (UnityEngine.Random.Range(0, 10) <= 3) { LifeImage2.gameObject.SetActive(false); return; } LifeImage2.gameObject.SetActive(true);  
            // Random.Range(0, 10) <= 3 holds for 0 to 3, so the second image is hidden 40% of the
            // time. Otherwise Rand2 from 0 to 3 picks one of four sprites, with the last call as
            // the fall-through for 3. Each return stops after one placement.
            int Rand2 = UnityEngine.Random.Range(0, 4); if (Rand2 == 0) { SizeImageCorrectly(LifeImage2, MountainRange, new Vector2(120, 100)); return; } if(Rand2 == 1) { SizeImageCorrectly(LifeImage2, Small_Village, new Vector2(170, 65)); return; } if(Rand2 == 2) { SizeImageCorrectly(LifeImage2, Mountain_TwoTrees, new Vector2(245, 90)); return; } SizeImageCorrectly(LifeImage2, Town_Trees, new Vector2(170, 160)); }

        else if (Rand >= 10 && Rand < 25)           //Mountains 2 trees left end
        { SizeImageCorrectly(LifeImage1, Mountain_TwoTrees, new Vector2(245, 90)); if (UnityEngine.Random.Range(0, 10) <= 3) { LifeImage2.gameObject.SetActive(false); return; } LifeImage2.gameObject.SetActive(true); 
            // Rand2 runs 0 to 4 here, so five second sprites are equally likely, each placed below
            // and left of centre.
            int Rand2 = UnityEngine.Random.Range(0, 5); if (Rand2 == 0) { SizeImageCorrectly(LifeImage2, MountainRange, new Vector2(-70, -170)); return; } if (Rand2 == 1) { SizeImageCorrectly(LifeImage2, MountainRiver_Left, new Vector2(-198, -22)); return; } if (Rand2 == 2) { SizeImageCorrectly(LifeImage2, MountainRiver_LeftVillage, new Vector2(-171, -22)); return; } if (Rand2 == 3) { SizeImageCorrectly(LifeImage2, Moutain_Trees, new Vector2(-143, -117)); return; } SizeImageCorrectly(LifeImage2, Town_Lake, new Vector2(-143, -117));}

        else if (Rand >= 25 && Rand < 45)           //Mountains Mountains Left Position
        { SizeImageCorrectly(LifeImage1, MountainRange, new Vector2(-90, 48)); if (UnityEngine.Random.Range(0, 2) == 1) { LifeImage2.gameObject.SetActive(false); return; } LifeImage2.gameObject.SetActive(true); SizeImageCorrectly(LifeImage2, MountainRange, new Vector2(135, -9)); }

        else if (Rand >= 45 && Rand < 55)           //Mountains River Left Position
        { if (UnityEngine.Random.Range(0, 2) == 1) { SizeImageCorrectly(LifeImage1, MountainRiver_Left, new Vector2(-200, -14)); } else { SizeImageCorrectly(LifeImage1, MountainRiver_LeftVillage, new Vector2(-173, -14)); } if (UnityEngine.Random.Range(0, 10) <= 3) { LifeImage2.gameObject.SetActive(false); return; } LifeImage2.gameObject.SetActive(true);
          // A coin flip first picks the plain or village river sprite for the first image, then
          // the same 40% hide chance applies.
          int Rand2 = UnityEngine.Random.Range(0, 4); if (Rand2 == 0) { SizeImageCorrectly(LifeImage2, Moutain_Trees, new Vector2(173, 20)); return; } if (Rand2 == 1) { SizeImageCorrectly(LifeImage2, Small_Village, new Vector2(173, 110)); return; } if (Rand2 == 2) { SizeImageCorrectly(LifeImage2, Town_Lake, new Vector2(65, -146)); return; } SizeImageCorrectly(LifeImage2, Town_Trees, new Vector2(65, -146)); }

        else if (Rand >= 55 && Rand < 65)           //Mountains Right River Position
        { if (UnityEngine.Random.Range(0, 2) == 1) { SizeImageCorrectly(LifeImage1, MountainRiver_Right, new Vector2(199, -14)); } else { SizeImageCorrectly(LifeImage1, MountainRiver_RightVillage, new Vector2(224, -14)); } if (UnityEngine.Random.Range(0, 10) <= 3) { LifeImage2.gameObject.SetActive(false); return; } LifeImage2.gameObject.SetActive(true);
          // Only three second sprites exist here, so Rand2 is drawn from 0 to 2.
          int Rand2 = UnityEngine.Random.Range(0, 3); if (Rand2 == 0) { SizeImageCorrectly(LifeImage2, Moutain_Trees, new Vector2(-106, -107)); return; } if (Rand2 == 1) { SizeImageCorrectly(LifeImage2, Town_Lake, new Vector2(-137, -118)); return; } SizeImageCorrectly(LifeImage2, Town_Trees, new Vector2(-137, -118)); }

        else if (Rand >= 65 && Rand < 80)           //Mountain Right Position
        { SizeImageCorrectly(LifeImage1, Moutain_Trees, new Vector2(145,114)); if (UnityEngine.Random.Range(0, 10) <= 3) { LifeImage2.gameObject.SetActive(false); return; } LifeImage2.gameObject.SetActive(true);
          int Rand2 = UnityEngine.Random.Range(0, 4); if (Rand2 == 0) { SizeImageCorrectly(LifeImage2, Moutain_Trees, new Vector2(-137, -118)); return; } if (Rand2 == 1) { SizeImageCorrectly(LifeImage2, Small_Village, new Vector2(172, -67)); return; } if (Rand2 == 2) { SizeImageCorrectly(LifeImage2, Town_Lake, new Vector2(117, 67)); return; } SizeImageCorrectly(LifeImage2, Town_Trees, new Vector2(94, -51)); }

        else if (Rand >= 80 && Rand < 90)
        { SizeImageCorrectly(LifeImage1, Small_Village, new Vector2(0, 0)); if (UnityEngine.Random.Range(0, 2) == 1) { LifeImage2.gameObject.SetActive(false); return; } LifeImage2.gameObject.SetActive(true); SizeImageCorrectly(LifeImage2, Small_Village, new Vector2(96, -101)); }

        else if (Rand >= 90 && Rand < 100)
        { SizeImageCorrectly(LifeImage1, Town_Lake, new Vector2(0, -70)); if (UnityEngine.Random.Range(0, 2) == 1) { LifeImage2.gameObject.SetActive(false); return; } LifeImage2.gameObject.SetActive(true); SizeImageCorrectly(LifeImage2, Town_Trees, new Vector2(-174, 149)); }

    }

    /// <summary>
    /// The image takes the sprite and its RectTransform size becomes the sprite's rect size, so it
    /// shows at native pixel dimensions. It then moves to Position relative to its anchors.
    /// </summary>
    void SizeImageCorrectly(Image Img_Ref, Sprite SpriteRef, Vector2 Position)
    {
        Img_Ref.sprite = SpriteRef;
        Img_Ref.GetComponent<RectTransform>().sizeDelta = SpriteRef.rect.size;
        Img_Ref.GetComponent<RectTransform>().anchoredPosition = Position;
    }
}
