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

    /// <summary>The play of the first seed, counting from `from`, that reaches what try_ checks.</summary>
    protected Game FirstSeed(Action<JsonObject> change, Func<Game, bool> try_, int from = 1)
    {
        for (int seed = from; seed < from + 100; seed++)
        {
            var game = EnterDungeon(LaunchWith(change, seed));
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
    static int Number(Game game, string name) { return int.Parse(Text(game, name).Split(' ')[0]); }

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
            return true;
        });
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
        var game = FirstSeed(save => { save["CharaMaxHp"][0] = 60; save["CharacterDef"][0] = 0; save["CharacterAtk"][0] = 400; save["_SavedRuby"] = 3; },
            g => ChooseArtifact(g, "Cursed Heart"), from: 4);
        Assert.Equal("2 / 5", Text(game, "Floor"));
        Assert.Equal(40, HP(game));
        game.Do("tap Stats");
        game.Wait(0.5f);
        Assert.Equal("40 / 40", Text(game, "StatsHealth"));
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
