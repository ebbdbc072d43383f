/*
 * Drives the game through the host's tap, slide, type, look and wait commands and checks the
 * tavern, shop, settings and save file that result. Each test uses its own save folder. LaunchWith
 * writes a first save, edits its JSON and starts again, so the edited values are what the game
 * loads. Text returns null when a named line is absent, so Assert.Null means that element is not
 * on screen. Waits after taps let timed panels open or close before the next command.
 */
using System;
using UnityEngine;
using Xunit;

public class TavernTests : GameTest
{
    [Fact]
    public void FirstLaunchWritesTheDefaultSaveAndShowsTheTutorialUntilItCloses()
    {
        // The first launch must leave FirstGame false in the written save, so the relaunch at the
        // end of this test no longer opens the tutorial.
        var game = Launch();
        Assert.Equal("EloShop", game.Scene);
        Assert.Equal("The Tavern", Text(game, "TavernTitle"));
        Assert.False((bool)Save["FirstGame"]);
        Assert.Equal("Adventurer", (string)Save["ActiveCharacter"]);
        Assert.Contains("TutorialPage (Tutorial1)", game.Do("look"));

        game.Do("tap TutorialPage");
        Assert.Contains("TutorialPage (Tutorial1)", game.Do("look")); // taps count only once it says so
        // The six-second wait lets the first page show its Tap to continue prompt, and only after
        // that does a tap move on to Tutorial2.
        game.Wait(6f);
        Assert.Equal("Tap to continue", Text(game, "TapToContinue"));
        game.Do("tap TutorialPage");
        Assert.Contains("TutorialPage (Tutorial2)", game.Do("look"));
        // Twenty-two more taps step through the remaining pages, and the half-second wait lets the
        // tutorial close before the look.
        for (int i = 0; i < 22; i++) game.Do("tap TutorialPage");
        game.Wait(0.5f);
        Assert.DoesNotContain("TutorialPage", game.Do("look"));

        Assert.DoesNotContain("TutorialPage", Launch().Do("look"));
    }

    [Fact]
    public void ProgressComesBackAtTheNextStart()
    {
        var game = LaunchWith(save => { save["_SavedGoldOutRun"] = 10000; save["_SavedRuby"] = 500; });
        game.Do("tap Shop");
        game.Do("tap UpgradeAttack");
        game.Do("tap Hire");
        game.Do("tap Queen");
        game.Wait(0.5f);
        game.Do("tap BuyWithRubies");
        game.Do("tap Tavern");
        game.Do("tap Settings");
        game.Do("slide Effects 0.3");

        // Launch without changes reloads the save the previous session wrote. 10000 gold less one
        // 50-gold attack upgrade gives 9950, shown as 9.95K. 500 rubies less the Queen's ruby
        // price leaves 250.
        game = Launch();
        Assert.Equal("9.95K", Text(game, "Gold"));
        Assert.Equal("250", Text(game, "Rubies"));
        game.Do("tap Shop");
        // After one upgrade, attack reads 36 and the next upgrade costs 68, the same numbers as in
        // the upgrade test, so level and price are restored from the save rather than reset.
        Assert.Equal("36", Text(game, "Attack"));
        Assert.Equal("68", Text(game, "AttackPrice"));
        game.Do("tap Tavern");
        game.Do("tap Characters");
        Assert.Contains("Queen (Queen)", game.Do("look"));
        game.Do("tap Settings");
        Assert.Contains("slider Effects = 0.3", game.Do("look"));
    }

    [Fact]
    public void EveryMenuOpensAndTheHudShowsMoneyCharacterAndLevel()
    {
        // Three billion rubies is written as a float literal because it is above int.MaxValue and
        // would not compile as an int literal.
        var game = LaunchWith(save => { save["_SavedGoldOutRun"] = 2500000; save["_SavedRuby"] = 3000000000f; });
        // Amounts are shown with two decimals and a K, M or B suffix: 2500000 becomes 2.50M and
        // 3000000000 becomes 3.00B.
        Assert.Equal("2.50M", Text(game, "Gold"));
        Assert.Equal("3.00B", Text(game, "Rubies"));
        game.Do("tap Leaderboard");
        Assert.Equal("Solo ranking", Text(game, "SoloRanking"));
        game.Do("tap Coop");
        Assert.Equal("Co-op ranking", Text(game, "CoopRanking"));
        // Opening the co-op ranking replaces the solo one, so the solo line is gone.
        Assert.Null(Text(game, "SoloRanking"));
        game.Do("tap Tavern");
        game.Do("tap Clans");
        Assert.Equal("Clans", Text(game, "ClansTitle"));
        game.Do("tap Tavern");
        game.Do("tap Shop");
        Assert.Equal("Adventurer", Text(game, "Character"));
        Assert.Equal("1", Text(game, "Level"));
        // The four shop tabs are tapped in turn. After the last one the Purchases page lists
        // Rubies 100, and the Skins page is no longer on screen.
        foreach (var tab in new[] { "Hire", "Skins", "Boosts", "Purchases" }) game.Do("tap " + tab);
        Assert.Contains("Rubies 100", game.Do("look"));
        Assert.Null(Text(game, "SkinsTitle"));
        game.Do("tap Rubies 100");
        // The ruby pack opens a checkout page whose total is in euros.
        Assert.Equal("1.99 €", Text(game, "Total"));
        game.Do("tap Back");
        // Back returns to the purchase list, where the Rubies 100 entry is listed again.
        Assert.Contains("[9] Rubies 100", game.Do("look"));
        game.Do("tap Settings");
        game.Wait(0.5f);
        Assert.Equal("Settings", Text(game, "SettingsTitle"));
        game.Do("tap CloseSettings");
        Assert.Null(Text(game, "SettingsTitle"));
    }

    [Fact]
    public void UpgradesCostGoldAtRisingPricesAndAreRefusedWhenGoldIsShort()
    {
        // Starting from 180 gold, the first attack upgrade costs 50 (130 left). The second costs
        // 68 (62 left) and raises the next price to 86. The armor upgrade costs 52 (10 left), and
        // the second armor upgrade is refused, leaving gold and armor unchanged.
        var game = LaunchWith(save => save["_SavedGoldOutRun"] = 180);
        game.Do("tap Shop");
        game.Do("tap UpgradeAttack");
        Assert.Equal("130", Text(game, "Gold"));
        Assert.Equal("36", Text(game, "Attack"));
        game.Do("tap UpgradeAttack");
        Assert.Equal("62", Text(game, "Gold"));
        Assert.Equal("86", Text(game, "AttackPrice"));
        game.Do("tap UpgradeArmor");
        Assert.Equal("10", Text(game, "Gold"));
        Assert.Equal("24", Text(game, "Armor"));
        game.Do("tap UpgradeArmor");
        Assert.Equal("10", Text(game, "Gold"));
        Assert.Equal("24", Text(game, "Armor"));
        // Two attack upgrades on top of the starting level leave the saved attack level of the
        // first character at 3.
        Assert.Equal(3, (int)Save["CharacterAtkLevel"][0]);
    }

    [Fact]
    public void ACharacterIsBoughtWithRubiesOrGoldAndShortMoneyOffersTheRubyShop()
    {
        // 160 rubies less 150 for the Gold Seeker leaves 10. 9000 gold falls short of the Queen's
        // gold price, so that purchase is refused with a message. 9000 less 8500 for the Jester
        // leaves 500.
        var game = LaunchWith(save => { save["_SavedGoldOutRun"] = 9000; save["_SavedRuby"] = 160; save["CharacterXp"][1] = 120; });
        game.Do("tap Shop");
        game.Do("tap Hire");
        game.Do("tap Gold Seeker");
        game.Wait(0.5f);
        Assert.Equal("120 / 130", Text(game, "XP")); // the next level is reached past 15 XP a level and 115
        Assert.Contains("slider XP = 120\n", game.Do("look"));
        game.Do("tap BuyWithRubies");
        game.Wait(0.5f);
        Assert.Equal("10", Text(game, "Rubies"));
        Assert.True((bool)Save["GoldSeeker"]);
        // The purchase is in the save at once, without a relaunch, and the character's page
        // switches to Sold out.
        Assert.Equal("Sold out", Text(game, "SoldOutText"));

        game.Do("tap Queen");
        game.Wait(0.5f);
        game.Do("tap BuyWithGold");
        game.Wait(0.5f);
        Assert.Equal("Not enough money!", Text(game, "Message"));
        Assert.False((bool)Save["Queen"]);
        // GetRubies closes the message and leads to the ruby packs on the Purchases page.
        game.Do("tap GetRubies");
        game.Wait(0.5f);
        Assert.Null(Text(game, "Message"));
        Assert.Contains("Rubies 100", game.Do("look"));

        game.Do("tap Hire");
        game.Do("tap Jester");
        game.Wait(0.5f);
        game.Do("tap BuyWithGold");
        Assert.Equal("500", Text(game, "Gold"));
        Assert.True((bool)Save["Jester"]);
    }

    [Fact]
    public void TheActiveCharacterIsChosenAndTomStaysHiddenUntilEnoughShards()
    {
        // With three shards Tom's name and level stay hidden as ??? and LVL ?. The relaunch with
        // 50 shards reveals him, and the Queen chosen earlier is still active because LaunchWith
        // edits the save the first session wrote.
        var game = LaunchWith(save => { save["Queen"] = true; save["Tom_Shards"] = 3; save["CharacterXp"][0] = 120; });
        game.Do("tap Characters");
        Assert.Contains("slider CharacterXP = 120\n", game.Do("look"));
        Assert.Contains("Tom (???)", game.Do("look"));
        game.Do("tap Queen");
        // Tapping an owned character makes it active both in the HUD and in the save.
        Assert.Equal("Queen", Text(game, "Character"));
        Assert.Equal("Queen", (string)Save["ActiveCharacter"]);
        game.Do("tap Tom");
        Assert.Contains("Level: LVL ?", game.Do("look"));

        game = LaunchWith(save => save["Tom_Shards"] = 50);
        game.Do("tap Characters");
        Assert.Contains("Tom (Tom)", game.Do("look"));
        Assert.Equal("Queen", Text(game, "Character"));
    }

    [Fact]
    public void BoostsAndLifeStonesAreBoughtWithRubies()
    {
        // From 100 rubies the two boosts leave 30, which is short of the Life Stone's price, so
        // the stone is refused and none is saved.
        var game = LaunchWith(save => save["_SavedRuby"] = 100);
        game.Do("tap Shop");
        game.Do("tap Boosts");
        Assert.Null(Text(game, "XPBoostText"));
        game.Do("tap XP Boost 1");
        game.Wait(0.5f);
        game.Do("tap BuyWithRubies");
        game.Wait(0.5f);
        Assert.Equal("XP boost", Text(game, "XPBoostText"));
        game.Do("tap Gold Boost 3");
        game.Wait(0.5f);
        game.Do("tap BuyWithRubies");
        game.Wait(0.5f);
        Assert.Equal("Gold boost", Text(game, "GoldBoostText"));
        Assert.True((bool)Save["GoldBoost"]);
        game.Do("tap Life Stone");
        game.Wait(0.5f);
        game.Do("tap BuyWithRubies");
        game.Wait(0.5f);
        Assert.Equal("Not enough money!", Text(game, "Message"));
        Assert.Equal("30", Text(game, "Rubies"));
        Assert.Equal(0, (int)Save["LifeStones"]);

        // the boosts' end times are saved in the form the next start reads, whatever the device's locale
        game = Launch();
        // This relaunch makes no purchase, so both boost labels can only come from the end times
        // the previous session saved.
        game.Do("tap Shop");
        Assert.Equal("XP boost", Text(game, "XPBoostText"));
        Assert.Equal("Gold boost", Text(game, "GoldBoostText"));

        // with the four slots full of bonfires a boost is not bought, and stays on sale
        game = LaunchWith(save => save["_SavedRuby"] = 100);
        game.Do("tap Shop");
        game.Do("tap Boosts");
        // Eight bonfires are offered, more than the four slots hold. The 100 rubies end at 20, and
        // the XP Boost 1 entry is still listed at its price of 20, unbought.
        foreach (var ware in new[] { "Bonfire", "Bonfire", "Bonfire", "Bonfire", "Bonfire", "Bonfire", "Bonfire", "Bonfire", "XP Boost 1" })
        {
            game.Do("tap " + ware);
            game.Wait(0.5f);
            game.Do("tap BuyWithRubies");
            game.Wait(0.5f);
        }
        Assert.Equal("20", Text(game, "Rubies"));
        Assert.Contains("XP Boost 1 (XP Boost 1, 20, x1) ", game.Do("look"));
    }

    [Fact]
    public void ABoostEndsWhenItsTimeIsUp()
    {
        // One end time lies a minute in the past and one a day ahead, both written in the
        // day/month/year pattern with a 24-hour clock.
        var past = DateTime.Now.AddMinutes(-1).ToString("dd/MM/yyyy HH:mm:ss");
        var future = DateTime.Now.AddDays(1).ToString("dd/MM/yyyy HH:mm:ss");
        var game = LaunchWith(save =>
        {
            save["XpBoost"] = true; save["TimeXPBoost"] = past;
            save["LuckBoost"] = true; save["TimeLuckBoost"] = future;
        });
        game.Do("tap Shop");
        // Only the expired XP boost disappears from the shop. After the Settings tap the save
        // holds XpBoost false while LuckBoost stays true, so the expiry is also written back.
        Assert.Null(Text(game, "XPBoostText"));
        Assert.Equal("Luck boost", Text(game, "LuckBoostText"));
        game.Do("tap Settings");
        Assert.False((bool)Save["XpBoost"]);
        Assert.True((bool)Save["LuckBoost"]);
    }

    [Fact]
    public void RubiesBuyGoldAndTheCardPurchaseStaysRefusedWithoutItsCode()
    {
        // 30 rubies buy 1000 gold for 20 rubies, leaving 10. The second attempt is refused because
        // 10 rubies are not enough, and neither balance changes.
        var game = LaunchWith(save => save["_SavedRuby"] = 30);
        game.Do("tap Shop");
        game.Do("tap Purchases");
        game.Do("tap Gold 1000");
        // The balance after the purchase is previewed before Buy is tapped.
        Assert.Equal("1.00K", Text(game, "NewBalance"));
        game.Do("tap Buy");
        Assert.Equal("1.00K", Text(game, "Gold"));
        Assert.Equal("10", Text(game, "Rubies"));
        Assert.Equal(1000, (float)Save["_SavedGoldOutRun"]);
        game.Do("tap Purchases");
        game.Do("tap Gold 1000");
        game.Do("tap Buy");
        Assert.Equal("10", Text(game, "Rubies"));
        Assert.Equal("1.00K", Text(game, "Gold"));

        // An entered code that is not accepted leaves the rubies at 10, and Rubies 100 is still on
        // sale.
        game.Do("tap Rubies 100");
        game.Do("type Code 12345678");
        game.Do("tap Buy");
        Assert.Equal("10", Text(game, "Rubies"));
        Assert.Contains("Rubies 100", game.Do("look"));
    }

    [Fact]
    public void TheCardPageKeepsTheCardDetailsOnlyWhenItsToggleIsOn()
    {
        var game = Launch();
        game.Do("tap Shop");
        game.Do("tap Purchases");
        game.Do("tap Rubies 550");
        game.Do("type CardNumber 4000 0000 0000 0002");
        // KeepCard is a toggle. With it on, SaveCard leaves the typed number in the field. The
        // second tap turns it off, and SaveCard then empties the field.
        game.Do("tap KeepCard");
        game.Do("tap SaveCard");
        Assert.Contains("input CardNumber = \"4000 0000 0000 0002\"", game.Do("look"));
        game.Do("tap KeepCard");
        game.Do("tap SaveCard");
        Assert.Contains("input CardNumber = \"\"", game.Do("look"));
    }

    [Fact]
    public void VolumeIsSavedAndAppliedToTheMixerAtStart()
    {
        var game = Launch();
        game.Do("tap Settings");
        game.Do("slide Music 0.1");
        game.Do("slide Effects 1");
        // The music slider value is stored as is in the save, compared here to three decimals.
        Assert.Equal(0.1f, (float)Save["VolumeMusic"], 3);

        // On the next start the stored volumes are applied to the mixer: music at 0.1 gives -20,
        // and effects at 1 give 0.
        Launch();
        Assert.True(Assets.Mixer.GetFloat("MusicVolume", out var music));
        Assert.Equal(-20f, music, 2);
        Assert.True(Assets.Mixer.GetFloat("SFXVolume", out var effects));
        Assert.Equal(0f, effects, 2);
    }
}

public class PrototypeRoomTests : GameTest
{
    /// <summary>
    /// The HP, damage and gold changes tapped in the first room carry into the second scene. Each
    /// NextRoom tap switches between Scene_Test1 and Scene_Test2 and raises the level by one.
    /// </summary>
    [Fact]
    public void HpDamageAndGoldChangeAndGoWithThePlayerToTheNextRoom()
    {
        var game = new Game("Scene_Test1");
        Assert.Equal("Level 1", Text(game, "Room"));
        game.Do("tap MoreHP");
        game.Do("tap LessDmg");
        game.Do("tap MoreGold");
        game.Do("tap MoreGold");
        // HP reads 25 after one MoreHP tap, and the two MoreGold taps show up as 10 gold in the
        // next room.
        Assert.Equal("25", Text(game, "HP"));
        game.Do("tap NextRoom");
        game.Wait(0.1f);
        Assert.Equal("Scene_Test2", game.Scene);
        Assert.Equal("Level 2", Text(game, "Room"));
        Assert.Equal("25", Text(game, "HP"));
        Assert.Equal("5", Text(game, "Damage"));
        Assert.Equal("10", Text(game, "Gold"));
        game.Do("tap NextRoom");
        game.Wait(0.1f);
        Assert.Equal("Scene_Test1", game.Scene);
        Assert.Equal("Level 3", Text(game, "Room"));
    }
}
