// Stand-in for Unity's scene file (not Unity's code): the tavern, EloShop, with its menus, HUD, shop
// tabs, card page, dungeon map, settings tab and first-launch tutorial.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The order matters: the item-details template and the inventory bar come before the manager,
    /// and the manager before everything that links to it.
    /// </summary>
    static void EloShop()
    {
        var prefabs = Prefabs();
        var canvas = Obj("Canvas");
        var itemDetails = ItemDetailsPrefab(prefabs);
        // The bar starts before FloorManager, whose Start redraws it with only the bonfires a run keeps
        var inventory = InventoryBar(canvas.transform, prefabs, itemDetails);
        // The manager is made after the bar so the next lines can link the two both ways.
        var manager = Manager(canvas);
        var managerObj = manager.gameObject;
        // Characters_Ref sits on the manager's object; its four characters fill Character_Refs in
        // the fixed order Adventurer, Gold Seeker, Queen, Jester.
        var characters = managerObj.GetComponent<Characters_Ref>();
        inventory.Floor_Manager_Ref = manager;
        manager.Inventory_Visual = inventory.gameObject;
        manager.Insufficient_Funds_Prefab = NotEnoughMoneyPrefab(prefabs);
        manager.Tutorial_Prefab = TutorialPrefab(prefabs);

        var outLoopObj = Obj("OutLoop", canvas.transform);
        var outLoop = outLoopObj.AddComponent<Out_Loop_Script>();
        outLoop.LevelManager = managerObj;
        outLoop.Parent_Canvas = canvas;
        outLoop.Character_Refs = new[] { characters.Adventurer, characters.GoldSeeker, characters.TheQueen, characters.Jester };
        outLoop.Bigger_Settings_Tab = SettingsTabPrefab(prefabs);

        // Top bar: money, settings, back to the tavern
        var top = Obj("TopBar", canvas.transform);
        // Each chained assignment gives the manager and the out-of-loop controller the same label,
        // so a write through either changes the one text.
        manager.Gold_outloop = outLoop.Text_Gold = Label("Gold", top.transform);
        manager.Ruby_Textbox = outLoop.Text_Ruby = Label("Rubies", top.transform);
        outLoop.Settings_Button = Btn("Settings", top.transform, outLoop, "OpenSettings").gameObject;
        outLoop.Tavern_Button = Btn("Tavern", top.transform, outLoop, "Open_Tavern").gameObject;

        // HUD: child 0 the XP slider, child 4 the level
        var hud = Obj("Player_HUD", canvas.transform);
        manager.XP_slider = SliderObj("XP", hud.transform);
        // The portrait button is made with no handler.
        manager.Character_Icon = Btn("Portrait", hud.transform, null, null);
        outLoop.NameChara = Label("Character", hud.transform);
        var boosts = Obj("Boosts", hud.transform);
        // BoostIcon returns the icon's Image, and its text label sits as the icon's child.
        manager.GoldBoost_Img = BoostIcon("GoldBoost", boosts.transform, "Gold boost");
        manager.XPBoost_Img = BoostIcon("XPBoost", boosts.transform, "XP boost");
        manager.LuckBoost_Img = BoostIcon("LuckBoost", boosts.transform, "Luck boost");
        // The level label is the fifth child made under the HUD, after XP, Portrait, Character and
        // Boosts, so it is child 4 as the note above requires; inserting a child earlier shifts
        // it.
        manager.Level = Label("Level", hud.transform);
        outLoop.Player_HUD = hud;

        // Tavern
        outLoop.Menu_Tavern = Obj("Menu_Tavern", canvas.transform);
        Label("TavernTitle", outLoop.Menu_Tavern.transform, "The Tavern");
        // Each tavern button calls the named method on the out-of-loop controller.
        Btn("Dungeons", outLoop.Menu_Tavern.transform, outLoop, "Open_Dungeon");
        Btn("Characters", outLoop.Menu_Tavern.transform, outLoop, "Open_CharaSelect");
        Btn("Leaderboard", outLoop.Menu_Tavern.transform, outLoop, "Open_Leaderboard");
        Btn("Clans", outLoop.Menu_Tavern.transform, outLoop, "Open_Clans");
        Btn("Shop", outLoop.Menu_Tavern.transform, outLoop, "Open_Shop");

        outLoop.Menu_Dungeon = DungeonMenu(canvas.transform, prefabs, manager);
        outLoop.Menu_CharaSelection = CharacterMenu(canvas.transform, managerObj);
        // The manager and the controller share one character-selection menu object.
        manager.Character_Selection_Tab = outLoop.Menu_CharaSelection;

        // Leaderboard and clans
        outLoop.Menu_Leaderboard = Obj("Menu_Leaderboard", canvas.transform, false);
        var leader = outLoop.Menu_Leaderboard.AddComponent<LeaderMenu>();
        // Solo and Coop switch the leaderboard through LeaderMenu's SoloOn and CoopOn; the co-op
        // board is made with the same false flag as the other submenus, the solo board without it.
        Btn("Solo", outLoop.Menu_Leaderboard.transform, leader, "SoloOn");
        Btn("Coop", outLoop.Menu_Leaderboard.transform, leader, "CoopOn");
        leader.soloUI = Obj("SoloBoard", outLoop.Menu_Leaderboard.transform);
        Label("SoloRanking", leader.soloUI.transform, "Solo ranking");
        leader.coopUI = Obj("CoopBoard", outLoop.Menu_Leaderboard.transform, false);
        Label("CoopRanking", leader.coopUI.transform, "Co-op ranking");
        outLoop.Menu_Clans = Obj("Menu_Clans", canvas.transform, false);
        Label("ClansTitle", outLoop.Menu_Clans.transform, "Clans");

        ShopMenu(canvas.transform, prefabs, manager, outLoop, itemDetails);
        CardPage(canvas.transform, manager, outLoop);

        // The entering-dungeon overlay and the loading object are both made with the false flag.
        manager.OpenDungeon = Obj("EnteringDungeon", canvas.transform, false);
        Label("EnteringText", manager.OpenDungeon.transform, "Entering the dungeon...");
        outLoop.Loading = Obj("Loading", canvas.transform, false);
    }

    /// <summary>
    /// Builds an Image with a text label child and returns the Image.
    /// </summary>
    static Image BoostIcon(string name, Transform parent, string text)
    {
        var icon = Img(name, parent);
        Label(name + "Text", icon.transform, text);
        return icon;
    }

    /// <summary>
    /// Builds the tutorial template under the prefabs root: a tappable page, 23 page sprites, a tap
    /// prompt and a pointing finger.
    /// </summary>
    static GameObject TutorialPrefab(Transform prefabs)
    {
        var root = Obj("Tutorial", prefabs);
        var tutorial = root.AddComponent<Tutorial_Script>();
        // The page's Image comes from its own button, so the click handler and the shown page are
        // one object.
        tutorial.ImageTutorial = Btn("TutorialPage", root.transform, tutorial, "Button_Clicked").GetComponent<Image>();
        tutorial.Different_Rules = Sprites("Tutorial", 23);
        tutorial.Tap_Screen = Label("TapToContinue", root.transform, "Tap to continue").gameObject;
        tutorial.PointingFinger = Img("PointingFinger", root.transform).gameObject;
        tutorial.Finger = Assets.Sprite("Finger");
        return root;
    }

    static GameObject DungeonMenu(Transform canvas, Transform prefabs, FloorManager manager)
    {
        // child 0 holds MapController and Test_Level_name, child 2 / 0 / 0 the dungeons
        var menu = Obj("Menu_Dungeon", canvas, false);
        // The map object is made first, so it is child 0; Backgrounds becomes child 1 and
        // ScrollView child 2, whose Viewport and Content give the 2 / 0 / 0 path in the note
        // above.
        var mapObj = Obj("Map", menu.transform);
        var map = mapObj.AddComponent<MapController>();
        mapObj.AddComponent<Test_Level_name>();
        map.Background_Parents = Obj("Backgrounds", menu.transform);
        // The nested calls build ScrollView, then Viewport, then Content, and the map's dungeons
        // are placed under Content.
        map.DungeonParents = Obj("Content", Obj("Viewport", Obj("ScrollView", menu.transform).transform).transform);
        map.FloorMana_Ref = manager;
        manager.MapConRef = map;

        // The dungeon template holds a layout group, a button whose Image shows the dungeon, a
        // name label, skull and line images, and pools of 14 dungeon and 5 line sprites.
        var dungeonObj = Obj("DungeonPrefab", prefabs);
        var dungeon = dungeonObj.AddComponent<Dungeon_Prefab>();
        dungeon.HorizonBox_Ref = dungeonObj.AddComponent<HorizontalLayoutGroup>();
        var open = Btn("Dungeon", dungeonObj.transform, dungeon, "OpenDungeon");
        dungeon.DungeonImg = open.GetComponent<Image>();
        dungeon.DungeonName = Label("DungeonName", open.transform);
        dungeon.Skull_Img = Img("Skull", dungeonObj.transform);
        dungeon.LineImg = Img("Line", dungeonObj.transform);
        dungeon.DifferentDungeons = Sprites("Dungeon", 14);
        dungeon.DifferentLines = Sprites("Line", 5);
        map.DungeonPrefab = dungeonObj;

        var backgroundObj = Obj("BackgroundPrefab", prefabs);
        var background = backgroundObj.AddComponent<Background_Prefab>();
        background.LifeImage1 = Img("Life1", backgroundObj.transform);
        background.LifeImage2 = Img("Life2", backgroundObj.transform);
        // Every public Sprite field of Background_Prefab gets the cached sprite named after that
        // field.
        foreach (var f in typeof(Background_Prefab).GetFields().Where(f => f.FieldType == typeof(Sprite)))
            f.SetValue(background, Assets.Sprite(f.Name));
        map.Background_Prefab = backgroundObj;

        // The scene file holds the fifty dungeons the map's edit-mode tools laid out and named.
        var state = Random.state;
        Random.InitState(50);
        map.Spawn_X_Amount(50);
        map.Test();
        Random.state = state;
        return menu;
    }

    static GameObject CharacterMenu(Transform canvas, GameObject managerObj)
    {
        var menu = Obj("Menu_CharaSelection", canvas, false);
        var selection = menu.AddComponent<Character_Selection>();
        selection.Level_Manager = managerObj;
        // Assets.Character throws if the loaded characters have no entry named Tom.
        selection.TomChara = Assets.Character("Tom");
        // names and handlers are parallel arrays: button i gets names[i] and calls handlers[i],
        // and buttons 0 to 4 fill Different_Characters in that order.
        var names = new[] { "Adventurer", "Gold Seeker", "Queen", "Jester", "Tom" };
        var handlers = new[] { "LookAt_Adventurer", "LookAt_GoldSeeker", "LookAt_Queen", "LookAt_Jester", "LookAt_Tom" };
        selection.Different_Characters = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            var button = Btn(names[i], menu.transform, selection, handlers[i]);
            Label("CharacterName", button.transform, names[i]);
            selection.Different_Characters[i] = button.gameObject;
        }
        // The eight labels are stored in this order, so an index into Different_TextBoxes picks
        // the stat with that position here.
        selection.Different_TextBoxes = new[] { "Name", "Health", "Attack", "AttackBonus", "Armor", "ArmorBonus", "XP", "Level" }
            .Select(n => Label(n, menu.transform)).ToArray();
        selection.Character_Img = Img("CharacterImage", menu.transform);
        selection.XP_Slider = SliderObj("CharacterXP", menu.transform);
        selection.GemCount = Label("LifeStones", menu.transform);
        return menu;
    }

    static void ShopMenu(Transform canvas, Transform prefabs, FloorManager manager, Out_Loop_Script outLoop, GameObject itemDetails)
    {
        var menu = Obj("Menu_Shop", canvas, false);
        outLoop.Menu_Shop = menu;
        // Each of the five tab buttons calls its Open_Shop method on the out-of-loop controller.
        Btn("Upgrades", menu.transform, outLoop, "Open_Shop_Upgrade");
        Btn("Hire", menu.transform, outLoop, "Open_Shop_Character");
        Btn("Skins", menu.transform, outLoop, "Open_Shop_Skins");
        Btn("Boosts", menu.transform, outLoop, "Open_Shop_Boost");
        Btn("Purchases", menu.transform, outLoop, "Open_Shop_Purchase");

        // The upgrade tab is made without the false flag and the other four tabs with it.
        outLoop.Shop_Upgrade = Obj("Shop_Upgrade", menu.transform);
        outLoop.Character_Img_Shop = Img("UpgradeImage", outLoop.Shop_Upgrade.transform);
        // Attack_Armor_Txt index 0 is the name, 1 attack, 2 armor, 3 the attack price and 4 the
        // armor price.
        outLoop.Attack_Armor_Txt = new[] { "UpgradeName", "Attack", "Armor", "AttackPrice", "ArmorPrice" }
            .Select(n => Label(n, outLoop.Shop_Upgrade.transform)).ToArray();
        Btn("UpgradeAttack", outLoop.Shop_Upgrade.transform, outLoop, "Increase_Attack");
        Btn("UpgradeArmor", outLoop.Shop_Upgrade.transform, outLoop, "Increase_Armor");

        outLoop.Shop_Character = Obj("Shop_Character", menu.transform, false);
        // One details template is made and shared by all three character offers.
        var buyDetails = CharacterDetailsPrefab(prefabs);
        foreach (var name in new[] { "Gold Seeker", "Queen", "Jester" })
            CharacterOffer(outLoop.Shop_Character.transform, Assets.Character(name), manager, buyDetails);

        outLoop.Shop_Skins = Obj("Shop_Skins", menu.transform, false);
        Label("SkinsTitle", outLoop.Shop_Skins.transform, "Skins");

        outLoop.Shop_Boosts = Obj("Shop_Boosts", menu.transform, false);
        // Each code is looked up among the loaded items, and Assets.Item throws if any is absent.
        foreach (var code in new[] { "XP1", "XP2", "XP3", "Gold1", "Gold2", "Gold3", "Drop2", "009", "004" })
        {
            var item = Assets.Item(code);
            var small = Ware(item.Name, outLoop.Shop_Boosts.transform, item, itemDetails);
            small.Floor_Script_Ref = manager;
            // Each boost ware is offered one at a time and shares the manager's canvas.
            small.Amount_on_Sale = 1;
            small.Canvas_Ref = manager.Canvas_Ref;
        }

        outLoop.Shop_Purchases = Obj("Shop_Purchases", menu.transform, false);
        // One button per loaded currency offer, named after its asset; with no offers loaded the
        // tab stays empty.
        foreach (var offer in Assets.Currencies)
        {
            var button = Btn(offer.name, outLoop.Shop_Purchases.transform, null, null);
            var display = CurrencyDisplay(button.gameObject, offer, outLoop.gameObject);
            // The click is wired after CurrencyDisplay has added the component that receives it.
            button.onClick.AddPersistentListener(display, "Open_Wallet");
        }
    }

    /// <summary>
    /// Adds the display to the given owner with its price and quantity labels and icons, and
    /// returns it so callers can wire a click to it.
    /// </summary>
    static Currency_Display CurrencyDisplay(GameObject owner, Hard_Currency offer, GameObject outLoop)
    {
        var display = owner.AddComponent<Currency_Display>();
        display.Currency_Chosen = offer;
        display.GO_Scene_Ref = outLoop;
        display.Display_Image = Img("OfferImage", owner.transform);
        display.Text_Euro = Label("Price", owner.transform);
        display.Text_Ruby = Label("Quantity", owner.transform);
        display.Gold_Img = Img("GoldIcon", owner.transform);
        display.Ruby_Img = Img("RubyIcon", owner.transform);
        return display;
    }

    static void CharacterOffer(Transform parent, Character character, FloorManager manager, GameObject buyDetails)
    {
        // children 2 and 5 are the price icons that hiring hides; the sold-out banner's child 1 its text
        var offer = Obj(character.Name + " Offer", parent);
        var display = offer.AddComponent<Character_S_display>();
        display.Chosen_Chara = character;
        display.Level_Manager = manager.gameObject;
        display.Canvas_Ref = manager.Canvas_Ref;
        display.Description_Stuff = buyDetails;
        display.Display_Image = Img("Portrait", offer.transform);
        Label("OfferName", offer.transform, character.Name);
        // RubyIcon is made third, so it is child 2, and GoldIcon sixth, after Portrait, OfferName,
        // RubyIcon, RubyPrice and GoldPrice, so it is child 5, as the note above requires.
        Img("RubyIcon", offer.transform);
        display.Text_Ruby = Label("RubyPrice", offer.transform);
        display.Text_Gold = Label("GoldPrice", offer.transform);
        Img("GoldIcon", offer.transform);
        display.Sold_Out = Obj("SoldOut", offer.transform);
        Img("Banner", display.Sold_Out.transform);
        // The sold-out text follows the banner, so it is the banner object's child 1.
        Label("SoldOutText", display.Sold_Out.transform, "Sold out");
        Btn(character.Name, offer.transform, display, "OpenDetails");
    }

    static GameObject CharacterDetailsPrefab(Transform prefabs)
    {
        var root = Obj("CharacterDetails", prefabs);
        var details = root.AddComponent<Character_Buy_Details>();
        details.Background_Img = Img("Background", root.transform).gameObject;
        details.Character_Image = Img("CharacterImage", root.transform);
        details.Img = Img("CurrencyImage", root.transform);
        // The ten labels are stored in this order, which is the index order of Textboxes.
        details.Textboxes = new[] { "Health", "Attack", "AttackGrowth", "Armor", "ArmorGrowth", "Level", "XP", "Name", "RubyPrice", "GoldPrice" }
            .Select(n => Label(n, root.transform)).ToArray();
        details.XP_Slider = SliderObj("XP", root.transform);
        details.Artifact_Parents = Obj("Artifacts", root.transform);
        // Artifacts are grouped by an exact match on their Character string; one with any other
        // value lands in none of the three lists.
        details.Queen_Artifacts = Assets.Artifacts.Where(a => a.Character == "Queen").ToList();
        details.Gold_Artifacts = Assets.Artifacts.Where(a => a.Character == "Gold Seeker").ToList();
        details.Jester_Artifacts = Assets.Artifacts.Where(a => a.Character == "Jester").ToList();
        details.Artifact_Individuals = ArtifactEntryPrefab(prefabs);
        Btn("BuyWithRubies", root.transform, details, "Purchase_Hard_Currency");
        Btn("BuyWithGold", root.transform, details, "Purchase_Soft_Currency");
        Btn("Close", root.transform, details, "CloseBuy_Character");
        return root;
    }

    static void CardPage(Transform canvas, FloorManager manager, Out_Loop_Script outLoop)
    {
        var page = Obj("Menu_CreditCard", canvas, false);
        // The card menu and the card-details reference are the same object.
        outLoop.Menu_CreditCard = outLoop.CreditCard_Details_Ref = page;
        var card = page.AddComponent<Credit_Card_Stuff>();
        card.Scene_Ref = outLoop.gameObject;
        card.Prefab_Object = Obj("Order", page.transform);
        // Indexing the first offer throws ArgumentOutOfRangeException when no currency offers are
        // loaded.
        CurrencyDisplay(card.Prefab_Object, Assets.Currencies[0], outLoop.gameObject);
        card.Current_Balance_Txt = Label("CurrentBalance", page.transform);
        card.Price_Txt = Label("OrderQuantity", page.transform);
        card.New_Balance_Txt = Label("NewBalance", page.transform);
        card.Total_Txt = Label("Total", page.transform);
        // Seven currency icons, CurrencyIcon1 to CurrencyIcon7, are kept in that order.
        card.List_Currency_Img = Enumerable.Range(1, 7).Select(i => Img("CurrencyIcon" + i, page.transform).gameObject).ToArray();

        // child 11 is the code's input field
        var info = Obj("CreditCardInfo", page.transform);
        card.CreditCardInfo = info;
        Label("CardNumberLabel", info.transform, "Card number");
        var number = InputObj("CardNumber", info.transform);
        Label("CardNameLabel", info.transform, "Name on card");
        var holder = InputObj("CardName", info.transform);
        Label("ExpiryLabel", info.transform, "Expiry date");
        var expiry = InputObj("Expiry", info.transform);
        Label("CVCLabel", info.transform, "CVC");
        var cvc = InputObj("CVC", info.transform);
        var keep = Obj<Toggle>("KeepCard", info.transform);
        // The toggle gets an Image added on its object.
        keep.gameObject.AddComponent<Image>();
        Btn("SaveCard", info.transform, manager, "SaveGameButton");
        Label("CodeLabel", info.transform, "Code");
        // The code field is child 11 of CreditCardInfo, after four label and field pairs, the
        // toggle, SaveCard and CodeLabel; adding a child above it moves it.
        card.Dev_Code = InputObj("Code", info.transform);
        Btn("EraseCode", info.transform, card, "Erase_Code");
        // The manager receives the four card fields in the order number, name, expiry, CVC.
        manager.Inputfield_TMP_Ref = new[] { number, holder, expiry, cvc };
        manager.Toggle_Ref = keep.gameObject;

        Btn("Buy", page.transform, card, "Purchase_Offer");
        Btn("Back", page.transform, outLoop, "Open_Tavern");
    }
}
