using UnityEngine;

public class Items_Display_InDungeon : MonoBehaviour
{   
    
    public Item item;

    private SpriteRenderer Artwork;

    // Start is called before the first frame update
    void Start()
    {
        // Needs a SpriteRenderer on the same object, and item must be assigned before Start runs.
        Artwork = GetComponent<SpriteRenderer>();

        Artwork.sprite = item.Image;
    }
}
