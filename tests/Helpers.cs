using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays on a save folder of its own, through the host as a player would.</summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A new GUID for each test instance keeps every test's saves apart from every other test and
    /// run.
    /// </summary>
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "pellaria-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        // This variable is process-wide, so it can point at only one test's folder at a time. That
        // is why test parallelization is off for the assembly.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveFolder);
    }

    protected string SaveFile { get { return File.ReadAllText(Path.Combine(SaveFolder, "data.lol")); } }
    /// <summary>
    /// Each read parses the file again, so edits to the returned object reach disk only when
    /// written back, as LaunchWith does.
    /// </summary>
    protected JsonObject Save { get { return JsonNode.Parse(SaveFile).AsObject(); } }

    /// <summary>Launches the app and taps Start on the title.</summary>
    protected static Game Launch(int? seed = null)
    {
        var game = new Game("Title", seed: seed);
        game.Do("tap Start");
        game.Wait(0.2f);
        return game;
    }

    /// <summary>Launches once to write the first save, changes it, and launches again.</summary>
    protected Game LaunchWith(Action<JsonObject> change, int? seed = null)
    {
        // This first launch writes the default save that the change is applied to.
        Launch();
        var save = Save;
        change(save);
        File.WriteAllText(Path.Combine(SaveFolder, "data.lol"), save.ToJsonString());
        return Launch(seed);
    }

    /// <summary>Opens the dungeon map and the Nth dungeon button it shows, and waits until the floor is playable.</summary>
    protected static Game EnterDungeon(Game game, string button = "Dungeon")
    {
        game.Do("tap Dungeons");
        game.Do("tap " + button);
        game.Wait(2.6f);
        return game;
    }

    /// <summary>The text after "NAME: " on the screen, or null.</summary>
    protected static string Text(Game game, string name)
    {
        var line = game.Do("look").Split('\n').FirstOrDefault(l => l.StartsWith(name + ": "));
        return line?.Substring(name.Length + 2);
    }

    public void Dispose()
    {
        if (Directory.Exists(SaveFolder)) Directory.Delete(SaveFolder, true);
    }
}
