using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>Runs through the dungeon, seeded so that each play is the same every time.</summary>
public abstract class DungeonTest : GameTest
{
    protected static int Number(Game game, string name) { return (int)float.Parse(Text(game, name).Split(' ')[0]); }
    protected static int HP(Game game) { return (int)float.Parse(game.Do("look").Split('\n').First(l => l.StartsWith("slider HP = ")).Substring(12)); }
    protected static bool Sees(Game game, char c) { return Bot.Grid(game.Do("look")).Cast<char>().Contains(c); }

    /// <summary>The play of the first seed, counting from `from`, that reaches what try_ checks;
    /// `tavern` plays in the tavern before the dungeon opens.</summary>
    protected Game FirstSeed(Action<JsonObject> change, Func<Game, bool> try_, int from = 1, Action<Game> tavern = null)
    {
        for (int seed = from; seed < from + 100; seed++)
        {
            var game = LaunchWith(change, seed);
            tavern?.Invoke(game);
            EnterDungeon(game);
            if (try_(game)) return game;
        }
        throw new Exception("no seed up to 100 reaches it");
    }

    /// <summary>Finishes the floor and takes the named artifact if it is offered.</summary>
    protected static bool ChooseArtifact(Game game, string name)
    {
        if (!Bot.FinishFloor(game) || game.Scene != "Artifact_Selection_Scene") return false;
        var look = game.Do("look");
        var button = Enumerable.Range(1, 4).Select(i => "Artifact" + i).FirstOrDefault(b => name == null ? look.Contains(b + " (") : look.Contains(b + " (" + name + ")"));
        if (button == null) return false;
        game.Do("tap " + button);
        game.Wait(0.5f);
        game.Do("tap Confirm");
        game.Wait(1.5f);
        game.Wait(2.6f);
        return game.Scene == "Basic_Scene";
    }

    /// <summary>Walks onto locked tiles and traps until the death screen shows.</summary>
    protected static bool Die(Game game)
    {
        for (int i = 0; i < 20 && !game.Do("look").Contains("DeathTitle"); i++)
        {
            Bot.Explore(game, look => Bot.Grid(look).Cast<char>().Any(c => c == 'X' || c == 'T'));
            if (!Bot.GoTo(game, 'X') && !Bot.GoTo(game, 'T')) return false;
            game.Wait(0.5f);
        }
        return game.Do("look").Contains("DeathTitle");
    }
}

public class DungeonTests : DungeonTest
{
    static int Covered(Game game) { var g = Bot.Grid(game.Do("look")); return Enumerable.Range(0, 25).Count(i => "#X".Contains(g[i % 5, i / 5])); }

    [Fact]
    public void DungeonsAreNamedLockedBeyondTheOneReachedAndOpenUnderTheirName()
    {
        var game = LaunchWith(save => save["Dungeon"] = 2);
        game.Do("tap Dungeons");
        var look = game.Do("look");
        Assert.Equal(50, look.Split('\n').Count(l => l.StartsWith("DungeonName: ")));
        var open = Screen.Buttons().Where(b => b.gameObject.name == "Dungeon").ToList();
        Assert.Equal(3, open.Count);
        var name = open[2].GetComponentInChildren<TMPro.TMP_Text>().text;
        game.Do("tap #" + (Screen.Buttons().IndexOf(open[2]) + 1));
        Assert.Equal("Entering the dungeon...", Text(game, "EnteringText"));
        game.Wait(2f);
        Assert.Equal("Basic_Scene", game.Scene);
        Assert.Equal(name, Text(game, "DungeonName"));
        Assert.Equal("1 / 5", Text(game, "Floor"));
    }

    [Fact]
    public void SwipesRevealAndMoveAndTheKeyOpensTheDoorThatEndsTheFloor()
    {
        var game = EnterDungeon(Launch(seed: 3));
        Assert.Equal(24, Covered(game));
        game.Do("swipe up");
        Assert.Equal(23, Covered(game));
        Assert.True(Bot.FinishFloor(game));
        Assert.Equal("Artifact_Selection_Scene", game.Scene);
    }
}

public class FloorRuleTests : DungeonTest
{
    [Fact]
    public void ATrapHurtsUnlessTheShieldOrInvisibilityProtects()
    {
        int before = 0;
        FirstSeed(save => { }, game =>
        {
            Bot.Explore(game, look => Bot.Grid(look).Cast<char>().Contains('T'));
            before = HP(game);
            return Bot.GoTo(game, 'T') && HP(game) == before - 15;
        });

        FirstSeed(save => { }, game =>
        {
            Bot.Explore(game, look => look.Contains("(Invisiblity Potion"));
            if (!game.Do("look").Contains("(Invisiblity Potion")) return false;
            game.Do("tap InventoryItem(Clone)");
            game.Wait(0.5f);
            if (Text(game, "ItemName") != "Invisiblity Potion") return false;
            game.Do("tap BuyWithRubies");
            game.Wait(0.5f);
            Bot.Explore(game, look => Bot.Grid(look).Cast<char>().Contains('T'));
            before = HP(game);
            return Bot.GoTo(game, 'T') && HP(game) == before;
        }, from: 18);
    }

    [Fact]
    public void AnEnemyStrikesAgainstArmourAndItsKillGivesGoldXpAndALevel()
    {
        FirstSeed(save => save["CharacterXp"][0] = 125, game =>
        {
            Bot.Explore(game, look => Bot.Grid(look).Cast<char>().Contains('E'));
            if (!Sees(game, 'E') || Number(game, "Gold") != 0) return false;
            int hp = HP(game);
            Assert.True(Bot.GoTo(game, 'E'));
            Assert.Equal(hp - 2 * (30 - 23), HP(game));
            Assert.Equal(25, Number(game, "Gold"));
            Assert.Equal("2", Text(game, "Level"));
            Assert.Contains("slider XP = 15\n", game.Do("look")); // 125 + 20 XP, past the 130 of level 1
            return true;
        });

        // a gold boost doubles what each kill or pickup brings, not the gold already held
        var tomorrow = DateTime.Now.AddDays(1).ToString("dd/MM/yyyy HH:mm:ss");
        FirstSeed(save => { save["CharacterAtk"][0] = 400; save["GoldBoost"] = true; save["TimeGoldBoost"] = tomorrow; }, game =>
        {
            var gains = new System.Collections.Generic.List<int>();
            int gold = 0;
            bool PickedUpWithGoldHeld() { return gains.Skip(1).Any(gain => gain != 2 * 30); }
            Bot.Explore(game, look =>
            {
                int now = Number(game, "Gold");
                if (now != gold) gains.Add(now - gold);
                gold = now;
                return PickedUpWithGoldHeld();
            });
            if (!PickedUpWithGoldHeld()) return false;
            Assert.All(gains, gain => Assert.Contains(gain, new[] { 2 * 30, 2 * 72 })); // a kill's 25 and a pouch's 60, each times 1.2, doubled
            return true;
        }, from: 13);
    }

    [Fact]
    public void TilesNextToALivingEnemyAreLockedAndHurtUntilItDies()
    {
        FirstSeed(save => { }, game =>
        {
            Bot.Explore(game, look => Bot.Grid(look).Cast<char>().Contains('E'));
            if (!Sees(game, 'X')) return false;
            int hp = HP(game);
            if (!Bot.GoTo(game, 'X') || HP(game) != hp - (30 - 23)) return false;
            Bot.Explore(game, look => !Bot.Grid(look).Cast<char>().Contains('E'));
            return !Sees(game, 'X') && !Sees(game, 'E');
        });
    }
}

public class RunTests : DungeonTest
{
    [Fact]
    public void TheShieldOfXaajTakesTheNextTrap()
    {
        FirstSeed(save => { }, game =>
        {
            if (!ChooseArtifact(game, "Shield of Xaaj")) return false;
            Bot.Explore(game, look => Bot.Grid(look).Cast<char>().Contains('T'));
            int before = HP(game);
            return Bot.GoTo(game, 'T') && HP(game) == before;
        }, from: 6);
    }

    [Fact]
    public void TheChosenArtifactAppliesShowsInTheStatsAndLeavesWithTheRun()
    {
        var game = FirstSeed(save => { save["CharaMaxHp"][0] = 60; save["CharacterDef"][0] = 0; save["CharacterAtk"][0] = 400; save["_SavedRuby"] = 3; save["CharacterXp"][0] = 60; },
            g => ChooseArtifact(g, "Cursed Heart"), from: 4);
        Assert.Equal("2 / 5", Text(game, "Floor"));
        Assert.Equal(40, HP(game));
        game.Do("tap Stats");
        game.Wait(0.5f);
        Assert.Equal("40 / 40", Text(game, "StatsHealth"));
        Assert.Equal("120/130", Text(game, "StatsXP")); // the next level is reached past 15 XP a level and 115
        Assert.Contains("slider StatsXPBar = 120\n", game.Do("look"));
        Assert.Equal("Cursed Heart", Text(game, "ArtifactName"));
        Assert.Equal("Decreases max health HP - 20", Text(game, "ArtifactDescription"));
        game.Do("tap CloseStats");
        game.Wait(0.5f);
        Assert.Null(Text(game, "StatsHealth"));

        Assert.True(Die(game));
        game.Do("tap ReturnToTavern");
        game.Wait(0.5f);
        Assert.Equal("EloShop", game.Scene);
        game.Do("tap Characters");
        Assert.Equal("60", Text(game, "Health"));
    }

    [Fact]
    public void DeathOffersALifeStoneOrRubiesAtADoublingPrice()
    {
        var game = FirstSeed(save => { save["CharaMaxHp"][0] = 40; save["CharacterDef"][0] = 0; save["_SavedRuby"] = 100; save["LifeStones"] = 1; }, Die);
        Assert.Equal("Spend 10 Rubies", Text(game, "ReviveCost"));
        Assert.Equal("1 remaining", Text(game, "LifeStonesLeft"));
        game.Do("tap PayRubies");
        game.Wait(0.5f);
        Assert.Equal(40, HP(game));
        Assert.Equal("90", Text(game, "Rubies"));
        Assert.True(Die(game));
        Assert.Equal("Spend 20 Rubies", Text(game, "ReviveCost"));
        game.Do("tap UseLifeStone");
        game.Wait(0.5f);
        Assert.Equal(40, HP(game));
        Assert.True(Die(game));
        Assert.Equal("0 remaining", Text(game, "LifeStonesLeft"));
        Assert.DoesNotContain("UseLifeStone", game.Do("look"));
    }

    /// <summary>Max health less what the levels gave, attack and armour, as the stats window shows them.</summary>
    static (int, string, string) Stats(Game game, int healthALevel)
    {
        game.Do("tap Stats");
        game.Wait(0.5f);
        var stats = (int.Parse(Text(game, "StatsHealth").Split(" / ")[1]) - healthALevel * int.Parse(Text(game, "StatsLevel").Substring(4)), Text(game, "StatsAttack"), Text(game, "StatsArmor"));
        game.Do("tap CloseStats");
        game.Wait(0.5f);
        return stats;
    }

    [Fact]
    public void TheBrokenMirrorTakesAWholeArtifactWithAllItsEffect()
    {
        foreach (var (character, artifact, from, healthALevel) in new[] { ("Adventurer", "Cursed Heart", 41, 8), ("Adventurer", "Evil Pact", 66, 8), ("Queen", "Knight's Sword", 12, 7) })
        {
            int maxHealth = 0;
            var game = FirstSeed(save => { save["Queen"] = true; save["ActiveCharacter"] = character; save["CharacterAtk"][0] = 300; save["CharacterAtk"][2] = 400; save["CharaMaxHp"][0] = 60; save["CharacterDef"][0] = 0; save["CharacterDef"][2] = 0; }, g =>
            {
                var before = Stats(g, healthALevel);
                if (!ChooseArtifact(g, artifact) || !ChooseArtifact(g, "Broken Mirror")) return false;
                g.Do("tap Stats");
                g.Wait(0.5f);
                if (g.Do("look").Contains("ArtifactName: " + artifact)) return false; // the mirror took itself
                g.Do("tap CloseStats");
                g.Wait(0.5f);
                Assert.Equal(before, Stats(g, healthALevel));
                maxHealth = before.Item1;
                return Die(g);
            }, from);

            // nor does the run's end take more than the artifact gave
            game.Do("tap ReturnToTavern");
            game.Wait(0.5f);
            game.Do("tap Characters");
            Assert.Equal(maxHealth, int.Parse(Text(game, "Health")) - healthALevel * Number(game, "Level"));
        }
    }

    [Fact]
    public void TheUsbolosCoinRevivesOnceAtHalfHealth()
    {
        // 61 health: the coin's half, 30, is out of reach of the 7s and 15s that tiles and traps take
        var game = FirstSeed(save => { save["CharaMaxHp"][0] = 61; save["CharacterAtk"][0] = 400; },
            g => ChooseArtifact(g, "Usbolos Coin"), from: 32);
        Bot.Explore(game, look => Bot.Grid(look).Cast<char>().Any(c => c == 'X' || c == 'T'));
        for (int i = 0; i < 10 && HP(game) > 0 && HP(game) != 30; i++)
        {
            if (!Bot.GoTo(game, 'X') && !Bot.GoTo(game, 'T')) Bot.Explore(game, look => Bot.Grid(look).Cast<char>().Any(c => c == 'X' || c == 'T'));
            game.Wait(0.2f);
        }
        Assert.DoesNotContain("DeathTitle", game.Do("look"));
        Assert.Equal(30, HP(game));
    }

    [Fact]
    public void TheDungeonsRankSetsTheFloorsBeforeItsBoss()
    {
        var game = LaunchWith(save => save["Dungeon"] = 5);
        game.Do("tap Dungeons");
        var sixth = Screen.Buttons().Where(b => b.gameObject.name == "Dungeon").ElementAt(5);
        game.Do("tap #" + (Screen.Buttons().IndexOf(sixth) + 1));
        game.Wait(2.6f);
        Assert.Equal("1 / 7", Text(game, "Floor"));
    }
}

public class ShopAndItemTests : DungeonTest
{
    static int Wares(string look, out string ware, int gold)
    {
        // "[n] WareK (Item, price, xN)": the cheapest ware this gold buys
        ware = null;
        int best = int.MaxValue;
        foreach (var part in look.Split(" [").Where(p => p.Contains("] Ware")))
        {
            var name = part.Split("] ")[1].Split(' ')[0];
            var fields = part.Split('(')[1].TrimEnd(')', '\n', '\r').Split(", ");
            int price = int.Parse(fields[1]);
            if (price <= gold && price < best) { best = price; ware = name; }
        }
        return best;
    }

    [Fact]
    public void TheDungeonShopSellsForGoldBuysBackAllButBonfiresAndCloses()
    {
        FirstSeed(save => { save["CharacterAtk"][0] = 400; save["CharacterXp"][0] = 60; }, game =>
        {
            Bot.Explore(game);
            int gold = Number(game, "Gold");
            if (!Bot.GoTo(game, 'S')) return false;
            game.Wait(0.5f);
            var look = game.Do("look");
            Assert.Equal("Shop", Text(game, "ShopTitle"));
            Assert.Contains("slider ShopXP = 120\n", look); // three kills' XP, short of the 130 that level 1 needs
            int price = Wares(look, out var ware, gold);
            if (ware == null) return false;
            game.Do("tap " + ware);
            game.Wait(0.5f);
            var item = Text(game, "ItemName");
            game.Do("tap BuyWithGold");
            game.Wait(0.5f);
            Assert.Equal(gold - price, Number(game, "Gold"));
            Assert.Contains("InventoryItem(Clone) (" + item, game.Do("look"));

            game.Do("tap SellAll");
            Assert.True(Number(game, "Gold") > gold - price);
            Assert.DoesNotContain("InventoryItem(Clone)", game.Do("look"));
            game.Do("tap CloseShop");
            game.Wait(0.5f);
            Assert.Null(Text(game, "ShopTitle"));
            return true;
        });
    }

    [Fact]
    public void ThePocketShopLetsTheGoldSeekerReloadTheWares()
    {
        FirstSeed(save => { save["GoldSeeker"] = true; save["ActiveCharacter"] = "Gold Seeker"; save["CharacterAtk"][1] = 400; }, game =>
        {
            if (!ChooseArtifact(game, "Pocket Shop")) return false;
            Bot.Explore(game, look => Bot.Grid(look).Cast<char>().Contains('S'));
            if (!Bot.GoTo(game, 'S')) return false;
            game.Wait(0.5f);
            var before = game.Do("look");
            Assert.Contains("ReloadShop", before);
            game.Do("tap ReloadShop");
            Assert.NotEqual(before, game.Do("look"));
            return true;
        }, from: 26);
    }

    static string[] Held(string look) { return look.Split(" [").Where(p => p.Contains("] InventoryItem(Clone) (")).Select(p => p.Split('(')[2].Split(',', ')')[0]).ToArray(); }
    [Fact]
    public void AFullInventoryTakesNoNewKindOfItem()
    {
        FirstSeed(save => save["CharacterAtk"][0] = 400, game =>
        {
            for (int floor = 1; floor <= 4 && Held(game.Do("look")).Length < 4; floor++)
            {
                Bot.Explore(game);
                if (Held(game.Do("look")).Length < 4 && !ChooseArtifact(game, null)) return false;
            }
            var held = Held(game.Do("look"));
            if (held.Length < 4 || !Bot.GoTo(game, 'S')) return false;
            game.Wait(0.5f);
            int gold = Number(game, "Gold");
            var look = game.Do("look");
            var ware = look.Split(" [").Where(p => p.Contains("] Ware")).Select(p => p.Split("] ")[1])
                .FirstOrDefault(p => !held.Contains(p.Split('(')[1].Split(',')[0]) && int.Parse(p.Split(", ")[1]) <= gold);
            if (ware == null) return false;
            game.Do("tap " + ware.Split(' ')[0]);
            game.Wait(0.5f);
            game.Do("tap BuyWithGold");
            game.Wait(0.5f);
            Assert.Equal(gold, Number(game, "Gold"));
            Assert.Equal(held, Held(game.Do("look")));
            Assert.Null(Text(game, "ItemName"));
            return true;
        }, from: 35);
    }

    [Fact]
    public void AnItemOfTheInventoryShowsItsDetailsAndIsUsed()
    {
        FirstSeed(save => save["CharacterAtk"][0] = 400, game =>
        {
            Bot.Explore(game, look => look.Contains("(Valentine Cake"));
            if (!game.Do("look").Contains("(Valentine Cake")) return false;
            int hp = HP(game);
            game.Do("tap InventoryItem(Clone)");
            game.Wait(0.5f);
            Assert.Equal("Valentine Cake", Text(game, "ItemName"));
            Assert.Equal("+5 health and max health", Text(game, "ItemPower"));
            Assert.Contains("BuyWithRubies (USE)", game.Do("look"));
            game.Do("tap BuyWithRubies");
            game.Wait(0.5f);
            Assert.Equal(hp + 10, HP(game)); // 5 times the consumable and healing boosts, 1 each
            Assert.DoesNotContain("Valentine Cake", game.Do("look"));
            return true;
        }, from: 3);

        // two bonfires bought with rubies in the tavern fill the first slot, the first item found, a bomb, the second
        var game = FirstSeed(save => { save["CharacterAtk"][0] = 400; save["CharaMaxHp"][0] = 60; save["_SavedRuby"] = 20; }, game =>
        {
            Bot.Explore(game, look => Held(look).Length > 1);
            if (!Held(game.Do("look")).SequenceEqual(new[] { "Bonfire", "Bomb" })) return false;
            Bot.Explore(game, look => Bot.Grid(look).Cast<char>().Contains('E'));
            if (!Bot.GoTo(game, 'X')) return false; // a locked tile hurts
            var grid = Bot.Grid(game.Do("look"));
            var (player, enemy) = (Bot.Find(grid, 'P'), Bot.Find(grid, 'E'));
            return Math.Abs(player.x - enemy.x) <= 1 && Math.Abs(player.y - enemy.y) <= 1 && HP(game) < 60;
        }, tavern: game =>
        {
            game.Do("tap Shop");
            game.Do("tap Boosts");
            for (int i = 0; i < 2; i++)
            {
                game.Do("tap Bonfire");
                game.Wait(0.5f);
                game.Do("tap BuyWithRubies");
                game.Wait(0.5f);
            }
            Assert.Equal("0", Text(game, "Rubies"));
            Assert.Equal(new[] { "Bonfire" }, Held(game.Do("look")));
            game.Do("tap Tavern");
        });
        game.Do("tap InventoryItem(Clone)");
        game.Wait(0.5f);
        game.Do("tap BuyWithRubies");
        game.Wait(0.5f);
        Assert.Equal(60, HP(game));

        // the bomb, taken from the second slot and not the first, kills the enemy beside you as a fight would
        var enemy = Bot.Find(Bot.Grid(game.Do("look")), 'E');
        int gold = Number(game, "Gold");
        var bomb = game.Do("look").Split(" [").First(p => p.Contains("] InventoryItem(Clone) (Bomb"));
        game.Do("tap #" + bomb.Split(']')[0]);
        game.Wait(0.5f);
        Assert.Equal("Hurts the revealed enemies next to you", Text(game, "ItemPower"));
        game.Do("tap BuyWithRubies");
        game.Wait(1.5f);
        Assert.Equal(gold + 25, Number(game, "Gold"));
        Assert.DoesNotContain("enemy at " + enemy.x + "," + enemy.y, game.Do("look"));

        // the bonfire left is kept when the run ends, and the tavern shows it once
        Assert.True(Die(game));
        game.Do("tap ReturnToTavern");
        game.Wait(0.5f);
        Assert.Equal(new[] { "Bonfire" }, Held(game.Do("look")));
    }
}

public class BossTests : DungeonTest
{
    /// <summary>Clears each floor, takes the first artifact offered, and stops at the boss.</summary>
    static bool ReachBoss(Game game)
    {
        while (game.Scene == "Basic_Scene")
        {
            Bot.Explore(game);
            if (!Bot.FinishFloor(game)) return false;
            if (game.Scene == "Artifact_Selection_Scene")
            {
                game.Do("tap Artifact1");
                game.Wait(0.5f);
                game.Do("tap Confirm");
                game.Wait(4f);
            }
        }
        game.Wait(0.5f);
        return game.Scene == "Boss_Battle";
    }

    [Fact]
    public void TheBossTakesBombsAndTargetsItsLancesHurtAndItsDeathLeadsToVictory()
    {
        var game = FirstSeed(save => save["CharacterAtk"][0] = 300, g => ReachBoss(g) && g.Do("look").Contains("(Bomb"), from: 15);
        Assert.Equal("500 / 500 Hp", Text(game, "BossHealth"));
        var bomb = game.Do("look").Split(" [").First(p => p.Contains("] InventoryItem(Clone) (Bomb"));
        game.Do("tap #" + bomb.Split(']')[0]);
        game.Wait(1.5f);
        Assert.Equal("200 / 500 Hp", Text(game, "BossHealth"));

        // targets and lances time themselves in real time: from here the fight is paced
        game.Paced = true;
        for (int i = 0; i < 80 && !game.Do("look").Contains("lance "); i++) game.Wait(0.5f);
        int hp = HP(game);
        game.Wait(3f);
        Assert.True(HP(game) < hp);
        game.Do("drag 2 -1");
        Assert.Contains("player Player at 2.00 -1.00", game.Do("look"));

        for (int i = 0; i < 80 && !game.Do("look").Contains("target "); i++) game.Wait(0.25f);
        game.Do("touch Target(Clone)");
        Assert.Equal("0 / 500 Hp", Text(game, "BossHealth"));
        game.Wait(2f);
        Assert.Equal("Victory Scene", game.Scene);
    }

    [Fact]
    public void VictoryRewardsArePickedUpAndTheTavernAddsTheRunAndUnlocksTheNextDungeon()
    {
        var game = FirstSeed(save => save["CharacterAtk"][0] = 600, ReachBoss);
        int gold = Number(game, "Gold"), rubies = Number(game, "Rubies");
        for (int i = 0; i < 200 && !game.Do("look").Contains("target "); i++) game.Wait(0.5f);
        game.Do("touch Target(Clone)");
        game.Wait(2f);
        var rewards = game.Do("look");
        Assert.Equal("Victory!", Text(game, "VictoryTitle"));
        for (int i = 1; i <= 5; i++) game.Do("tap Take" + i);
        Assert.DoesNotContain("Take", game.Do("look"));
        int Count(string reward) { return rewards.Split(" [").Count(p => p.Contains("(" + reward + ")")); }
        game.Do("tap EndDungeon");
        game.Wait(2f);
        Assert.Equal("EloShop", game.Scene);
        Assert.Equal(gold + 50 * Count("Gold Pouch") + 240 * Count("Gold Chest"), (float)Save["_SavedGoldOutRun"]);
        Assert.Equal(rubies + 15 * Count("Ruby") + 35 * Count("Ruby Cluster"), (float)Save["_SavedRuby"]);
        Assert.Equal(Count("Tom Shard") + 5 * Count("Tom Shards"), (int)Save["Tom_Shards"]);
        Assert.Equal(1, (int)Save["Dungeon"]);
        game.Do("tap Dungeons");
        Assert.Equal(2, Screen.Buttons().Count(b => b.gameObject.name == "Dungeon"));
    }
}
