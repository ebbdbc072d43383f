using System.Linq;
using Xunit;
using Xunit.Abstractions;

public class DungeonTests : GameTest
{
    readonly ITestOutputHelper output;
    public DungeonTests(ITestOutputHelper output) { this.output = output; UnityEngine.Debug.Sink = output.WriteLine; }

    Game EnterDungeon(System.Action<System.Text.Json.Nodes.JsonObject> change = null)
    {
        var game = LaunchWith(change ?? (save => { }));
        game.Do("tap Dungeons");
        game.Do("tap Dungeon");
        game.Wait(2f);
        game.Wait(0.6f);
        return game;
    }

    [Fact]
    public void AFullRun()
    {
        var game = EnterDungeon(save => save["CharacterAtk"][0] = 400);
        for (int floor = 1; floor <= 5; floor++)
        {
            output.WriteLine(game.Do("look"));
            Assert.True(Bot.FinishFloor(game), game.Do("look"));
            output.WriteLine(game.Do("look"));
            if (game.Scene == "Artifact_Selection_Scene")
            {
                game.Do("tap Artifact1");
                game.Wait(0.5f);
                game.Do("tap Confirm");
                game.Wait(2.5f);
            }
        }
        Assert.Equal("Boss_Battle", game.Scene);
        for (int i = 0; i < 400 && game.Scene == "Boss_Battle"; i++)
        {
            var look = game.Do("look");
            if (i % 20 == 0) output.WriteLine(look);
            if (look.Contains("target Target(Clone)")) game.Do("touch Target(Clone)");
            else game.Wait(0.5f);
        }
        game.Wait(2f);
        output.WriteLine(game.Do("look"));
        for (int i = 1; i <= 5; i++) game.Do("tap Take" + i);
        output.WriteLine(game.Do("look"));
        game.Do("tap EndDungeon");
        game.Wait(2f);
        output.WriteLine(game.Do("look"));
        output.WriteLine(SaveFile);
    }
}
