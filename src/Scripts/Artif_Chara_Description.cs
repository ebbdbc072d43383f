using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Description of Artifact - holder for the character description boxes
public class Artif_Chara_Description : MonoBehaviour
{
    // Artifact in which it is gotten from
    [HideInInspector]
    public Artifact Displayed_Artifact;

    // Inspector: References to sprite and text of artifact where description is displayed
    public Image Artifact_Image;
    public TextMeshProUGUI Name;
    public TextMeshProUGUI Quantity_TMPro;
    public TextMeshProUGUI Description;

    // Amount of artifacts in the run
    [HideInInspector] public int Quantity;

    private void Start()
    {
        // Initializing desired artifact
        Artifact_Image.sprite = Displayed_Artifact.Image;
        Determine_Short_Description(Displayed_Artifact.Code);

        // If you only have 1, only display the name
        if (Quantity <= 1)
        {
            Name.text = Displayed_Artifact.Name;
            Quantity_TMPro.text = "";
        }
        // If you have more than 1, display the name and quantity
        else
        {
            Name.text = Displayed_Artifact.Name;
            Quantity_TMPro.text = "x" + Quantity;
        }

    }

    // Center Description to display short description of the powers
    void Determine_Short_Description(string Code)
    {
        //
        if (Code == "A-001")
        {
            Description.text = "Decreases max health HP - 20";
        }
        //
        else if (Code == "A-002")
        {
            Description.text = "Reveal a non neutral tile";
        }
        //
        else if (Code == "A-003")
        {
            Description.text = "Protect you from a trap";
        }
        //
        else if (Code == "A-004")
        {
            Description.text = "Protect you from an enemies attack";
        }
        //
        else if (Code == "A-005")
        {
            Description.text = "Consumables have stronger effects";
        }
        //
        else if (Code == "A-006")
        {
            Description.text = "Disable a random artifact";
        }
        //
        else if (Code == "A-007")
        {
            Description.text = "Increase effects of abilities";
        }
        //
        else if (Code == "A-008")
        {
            Description.text = "You can no longer collect artifacts";
        }
        //
        else if (Code == "A-009")
        {
            Description.text = "Increases efficiency of healing potions + 15% heal";
        }
        //
        else if (Code == "A-010")
        {
            Description.text = "Increase attack + 5% dmg";
        }
        //
        else if (Code == "A-011")
        {
            Description.text = "Chance to reveal Key";
        }
        //
        else if (Code == "A-012")
        {
            Description.text = "Revive once in a dungeon";
        }
        //
        else if (Code == "A-013")
        {
            Description.text = "Increase XP from battle + 5% XP";
        }
        //
        else if (Code == "A-014")
        {
            Description.text = "Reveal shops to you";
        }
        //
        else if (Code == "A-015")
        {
            Description.text = "Double all current artifacts";
        }
        //
        else if (Code == "A-016")
        {
            Description.text = "Reduce enemies damage - 5% Enemy dmg";
        }
        //
        else if (Code == "A-017")
        {
            Description.text = "Deal double attack at start of battle";
        }
        //
        else if (Code == "A-018")
        {
            Description.text = "Bonus artifact to choose between levels";
        }
        //
        else if (Code == "A-019")
        {
            Description.text = "Choose 2 artifacts instead of 1";
        }

        // G-001
        else if (Code == "G-001")
        {
            Description.text = "More gold gives you more damage";
        }
        // G-002
        else if (Code == "G-002")
        {
            Description.text = "Reroll the items in the shop once";
        }
        // G-003
        else if (Code == "G-003")
        {
            Description.text = "Increase Gold earned in Dungeon";
        }
        // G-004
        else if (Code == "G-004")
        {
            Description.text = "Spending gold boosts damage";
        }
        // G-005
        else if (Code == "G-005")
        {
            Description.text = "Chests only drop gold";
        }
        // J-001
        else if (Code == "J-001")
        {
            Description.text = "Enemies will flee leaving gold";
        }
        // J-002
        else if (Code == "J-002")
        {
            Description.text = "Allows you to dodge attacks";
        }
        // J-003
        else if (Code == "J-003")
        {
            Description.text = "Gain bonus gold by defeating enemy";
        }
        // J-004
        else if (Code == "J-004")
        {
            Description.text = "Eliminate an enemy in one shot (low success rate)";
        }

        //
        else if (Code == "Q-001")
        {
            Description.text = "Each artifact owned increases your damage";
        }
        //
        else if (Code == "Q-002")
        {
            Description.text = "Defeating an enemy restores health";
        }
        //
        else if (Code == "Q-003")
        {
            Description.text = "Increased damage to bosses";
        }
        //
        else if (Code == "Q-004")
        {
            Description.text = "Gain a Knights Sword by defeating an enemy";
        }
        //
        else if (Code == "Q-005")
        {
            Description.text = "Increases your max health";
        }
    }
}
