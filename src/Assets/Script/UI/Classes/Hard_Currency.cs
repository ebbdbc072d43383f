using UnityEngine;

[CreateAssetMenu(fileName = "Ruby")]
public class Hard_Currency : ScriptableObject
{
    public int Quantity; // the quantity bought

    public float Cost; // the asked price

    public Sprite Image_Ruby; // the displayed image

    /// <summary>
    /// When true, Currency_Display drops the € sign and shows the gold icon.
    /// </summary>
    public bool Soft_Currency;
}
