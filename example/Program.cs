using System;
using UnityEngine;

// The start: `dotnet run --project example [-- SCENE]` loads scene 0 (or the scene named or
// numbered) and reads a user's commands from standard input until it ends.
public static class Program
{
    public static int Main(string[] args)
    {
        PlayerPrefs.File = "playerprefs.txt";
        string scene = args.Length > 0 ? args[0] : "0";
        if (!Commands.Start(scene))
        {
            Console.WriteLine("error: no scene '" + scene + "'");
            return 1;
        }
        string line;
        while ((line = Console.ReadLine()) != null) Commands.Run(line, Console.Out);
        return 0;
    }
}
