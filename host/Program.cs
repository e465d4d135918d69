// The host: starts the game as Unity would (scene mainMenu), then reads one command a line.
// Save folder: --save DIR or the environment variable CARDGAME_SAVE.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string save = Environment.GetEnvironmentVariable("CARDGAME_SAVE");
        // A later --save wins over the environment variable. A trailing --save with no folder
        // after it is ignored.
        for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--save") save = args[i + 1];
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Host host = new Host(save);
        // Exit ends the process, so the read loop stops when the game quits.
        Application.quitting += () => { Console.WriteLine("quit"); Environment.Exit(0); };
        Console.WriteLine(host.Start());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = host.Run(line);
            // Blank lines, wait and an empty Show print nothing.
            if (output != "") Console.WriteLine(output);
        }
        return 0;
    }
}
