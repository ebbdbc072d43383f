// Stand-in for Unity's player (not Unity's code): `dotnet run --project host [-- SCENE]` starts the
// game, reads commands a line at a time and keeps the frames running in real time between them.
using System;
using System.Collections.Concurrent;
using System.Threading;

public static class Program
{
    public static int Main(string[] args)
    {
        var game = new Game(args.Length > 0 ? args[0] : "Title", paced: true);
        var lines = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true };
        reader.Start();
        while (!lines.IsCompleted)
        {
            if (lines.TryTake(out var line))
            {
                if (line.Trim() == "quit") break;
                var output = game.Do(line);
                if (output.Length > 0) Console.WriteLine(output);
            }
            else game.Frame();
        }
        return 0;
    }
}
