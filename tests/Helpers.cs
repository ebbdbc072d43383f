using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays on a save folder of its own.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "pellaria-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveFolder);
    }

    protected string SaveFile { get { return File.ReadAllText(Path.Combine(SaveFolder, "data.lol")); } }

    public void Dispose()
    {
        if (Directory.Exists(SaveFolder)) Directory.Delete(SaveFolder, true);
    }
}
