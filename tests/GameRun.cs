using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// Starts the game as the player does, in a fresh state and with its own persistent folder.
public static class GameRun
{
    public static string Start(string save = null)
    {
        save = save ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        foreach (Type type in typeof(PlayerSelf).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters) continue;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
            type.TypeInitializer?.Invoke(null, null);
        }
        Player.Start(save);
        return save;
    }

    public static void Tap(string path) { Assert(Player.Run("tap " + path)); }
    public static void Frames(int n) { Engine.Frames(n); }
    static void Assert(string output) { if (output.Length > 0) throw new Exception(output); }
}
