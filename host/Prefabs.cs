// Stand-in for Unity's prefab assets (not Unity's code): the prefabs that more than one scene
// refers to, built in code under the scene's inactive prefab root.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the "not enough money" window directly under the prefab root passed in. Prefabs()
    /// creates that root inactive, so this window is not active in the hierarchy and Engine.Build
    /// does not wake it. Only a copy made by Instantiate under an active parent gets its Awake.
    /// </summary>
    static GameObject NotEnoughMoneyPrefab(Transform prefabs)
    {
        var root = Obj("NotEnoughMoney", prefabs);
        var window = root.AddComponent<NotEnoughMoney>();
        Label("Message", root.transform, "Not enough money!");
        // The GetRubies button does two jobs. It calls BuyHardCurrency on the window when clicked,
        // and its GameObject is also stored in Hard_currencyButton.
        window.Hard_currencyButton = Btn("GetRubies", root.transform, window, "BuyHardCurrency").gameObject;
        Btn("Close", root.transform, window, "Close_Tab");
        return root;
    }

    static GameObject ItemDetailsPrefab(Transform prefabs)
    {
        var root = Obj("ItemDetails", prefabs);
        var details = root.AddComponent<Item_Details>();
        details.Item_Img = Img("ItemImage", root.transform);
        // The six labels are placed by position, not by name. Slot 0 is the name, 1 the amount, 2
        // the description, 3 the power, 4 the gold price and 5 the ruby price. Swapping two
        // assignments swaps which label each slot points at.
        var texts = new TextMeshProUGUI[6];
        texts[0] = Label("ItemName", root.transform);
        texts[1] = Label("ItemAmount", root.transform);
        texts[2] = Label("ItemDescription", root.transform);
        texts[3] = Label("ItemPower", root.transform);
        // The gold and ruby groups are built the same way: an icon, a price text and a BUY button.
        // They go into Different_Moneys in the order gold, then ruby.
        var gold = Obj("GoldPrice", root.transform);
        Img("GoldIcon", gold.transform);
        texts[4] = Label("GoldPriceText", gold.transform);
        // The BUY label is a child of the button, so Screen.Describe shows it as "(BUY)" next to
        // the button's name.
        Label("Label", Btn("BuyWithGold", gold.transform, details, "Soft_Currency_Purchase").transform, "BUY");
        var ruby = Obj("RubyPrice", root.transform);
        Img("RubyIcon", ruby.transform);
        texts[5] = Label("RubyPriceText", ruby.transform);
        Label("Label", Btn("BuyWithRubies", ruby.transform, details, "Hard_Currency_Purchase").transform, "BUY");
        details.Differents_Texts = texts;
        details.Different_Moneys = new[] { gold, ruby };
        Btn("Close", root.transform, details, "Close_Item");
        return root;
    }

    /// <summary>A ware for sale, as both shops lay it out: its image, prices, amount and sold-out mark.</summary>
    static Item_Small Ware(string name, Transform parent, Item item, GameObject itemDetails)
    {
        // The button is made with a null target so that no listener is added yet. Get_Details can
        // only be wired once the Item_Small it calls exists, which is the next step.
        var button = Btn(name, parent, null, null);
        var small = button.gameObject.AddComponent<Item_Small>();
        button.onClick.AddPersistentListener(small, "Get_Details");
        small.Displayed_Item = item;
        small.For_Sale = true;
        small.Openable = true;
        small.Bigger_Item = itemDetails;
        // No sprite name is given, so Img looks up a sprite named after the object, "ItemImage".
        small.Image_Item = Img("ItemImage", button.transform);
        // The text box order is gold price, ruby price, amount. The image order on the next line
        // is gold icon, then ruby icon.
        small.Different_Textboxes = new[] { Label("GoldPrice", button.transform), Label("RubyPrice", button.transform), Label("Amount", button.transform) };
        small.Different_Images = new[] { Img("GoldIcon", button.transform).gameObject, Img("RubyIcon", button.transform).gameObject };
        small.SoldOut = Label("SoldOut", button.transform, "Sold out").gameObject;
        return small;
    }

    static GameObject SmallInventoryPrefab(Transform prefabs, GameObject itemDetails)
    {
        // The inventory prefab is the button itself, placed straight under the prefab root. Each
        // copy is therefore the clickable object, and its Click_Item listener is added once
        // Small_inventory exists.
        var button = Btn("InventoryItem", prefabs, null, null);
        var small = button.gameObject.AddComponent<Small_inventory>();
        button.onClick.AddPersistentListener(small, "Click_Item");
        small.Item_Img = Img("ItemImage", button.transform);
        small.Amount = Label("Amount", button.transform);
        small.Description_Item = itemDetails;
        return button.gameObject;
    }

    /// <summary>The inventory bar: four slots and the items drawn into them.</summary>
    static Player_Inventory InventoryBar(Transform parent, Transform prefabs, GameObject itemDetails)
    {
        var inventory = Obj<Player_Inventory>("Inventory", parent);
        // Range(1, 4) yields Slot1 to Slot4 in order. They become children of the inventory ahead
        // of the Items box.
        inventory.Inventory_Slots = Enumerable.Range(1, 4).Select(i => Img("Slot" + i, inventory.transform).gameObject).ToArray();
        inventory.Parent_Box = Obj("Items", inventory.transform);
        // Each call to InventoryBar builds a new small-item prefab under the prefab root that it
        // is given.
        inventory.Small_Inven_Item = SmallInventoryPrefab(prefabs, itemDetails);
        // Item_List[6] is the entry determine_Item leaves unwired: the life stone, which never sits in the inventory
        inventory.Item_List = new[] { "001", "002", "003", "004", "005", "006", "009", "008", "Money", "Ruby" }.Select(Assets.Item).ToArray();
        return inventory;
    }

    /// <summary>
    /// One root carries three scripts: Settings_Script, SetVolume and settingsMenu. The close
    /// button and both sliders call into these scripts.
    /// </summary>
    static GameObject SettingsTabPrefab(Transform prefabs)
    {
        var root = Obj("SettingsTab", prefabs);
        root.AddComponent<Settings_Script>().Background_Img = Img("Background", root.transform).gameObject;
        Label("SettingsTitle", root.transform, "Settings");
        var volume = root.AddComponent<SetVolume>();
        volume.mixer = Assets.Mixer;
        // Both sliders run from 0.0001 to 1, so their lower bound sits above zero. Every change is
        // passed on through onValueChanged to the SetVolume handler wired just after.
        volume.sliderMusic = SliderObj("Music", root.transform, 0.0001f, 1);
        volume.sliderMusic.onValueChanged.AddPersistentListener(volume, "SetLevelMusic");
        volume.sliderVFX = SliderObj("Effects", root.transform, 0.0001f, 1);
        volume.sliderVFX.onValueChanged.AddPersistentListener(volume, "SetLevelSFX");
        var menu = root.AddComponent<settingsMenu>();
        // settingsUI is set to the tab's own root. That root is the object settingsOff is given to
        // work on.
        menu.settingsUI = root;
        Btn("CloseSettings", root.transform, menu, "settingsOff");
        return root;
    }
}
