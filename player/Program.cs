// The start: `dotnet run --project player [--save FOLDER]`, then typed lines: tap PATH, down PATH [X Y], up PATH [X Y], key NAME,
// wait N, screen, quit.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string save = "save";
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--save") save = args[i + 1];
        Player.Start(save);
        string line;
        while (!Engine.quitting && (line = Console.ReadLine()) != null)
        {
            string output = Player.Run(line);
            if (output.Length > 0) Console.WriteLine(output);
        }
        if (!Engine.quitting) Application.Quit();
        return 0;
    }
}
