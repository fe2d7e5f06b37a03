// The example's start: `dotnet run --project example [--seed N] [--prefs FILE]`, then one command a line.
// PlayerPrefs are kept in FILE, or where Unity keeps them on Linux.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        int? seed = null;
        string prefs = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--seed")
                seed = int.Parse(args[i + 1]);
            else if (args[i] == "--prefs")
                prefs = args[i + 1];
        }
        var host = Host.Start(seed, prefs ?? PlayerPrefs.DefaultFile);
        host.Run("show");
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Echo piped commands so the output reads as a session.
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            host.Run(line);
        }
    }
}
