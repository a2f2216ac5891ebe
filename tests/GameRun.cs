using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// Each test plays a game of its own, as a new start of the program: the game's and the engine's assemblies are loaded
/// afresh for it (so no static state carries over), and it has its own persistent folder.
public static class GameRun
{
    class FreshGame : AssemblyLoadContext
    {
        public FreshGame() : base(true) { }
        protected override Assembly Load(AssemblyName name)
        {
            string file = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return name.Name == "Game" || name.Name == "Stubs" || name.Name == "Player" || name.Name == "Tests" ? LoadFromAssemblyPath(file) : null;
        }
    }

    /// Runs the calling test again in a fresh game and returns true; inside that game it returns false, so the test goes on.
    public static bool Elsewhere()
    {
        if (AssemblyLoadContext.GetLoadContext(typeof(GameRun).Assembly) != AssemblyLoadContext.Default) return false;
        MethodBase test = new StackFrame(1).GetMethod();
        InFreshGame(test.DeclaringType, test.Name);
        return true;
    }

    /// Starts the program again on the same save and runs the caller's static method check(save) in that new game.
    public static void Restart(string save, string check)
    {
        InFreshGame(new StackFrame(1).GetMethod().DeclaringType, check, save);
    }

    static void InFreshGame(Type caller, string method, params object[] args)
    {
        var context = new FreshGame();
        Type type = context.LoadFromAssemblyPath(typeof(GameRun).Assembly.Location).GetType(caller.FullName);
        MethodInfo m = type.GetMethod(method);
        try { m.Invoke(m.IsStatic ? null : Activator.CreateInstance(type), args); }
        catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        finally { context.Unload(); }
    }

    public static string Start(string save = null)
    {
        save = save ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Player.Start(save);
        return save;
    }

    public static void Tap(string path) { Done(Player.Run("tap " + path)); }
    public static void Frames(int n) { Engine.Frames(n); }
    static void Done(string output) { if (output.Length > 0) throw new Exception(output); }
}
