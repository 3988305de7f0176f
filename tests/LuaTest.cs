using System;
using System.IO;
using LuaInterface;
using Xunit;

// The engine's objects, the SDK and the Lua states are the process's own, as in the game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs Lua as the host does: a state bound with LuaBinder, or a whole script through the host.
/// </summary>
static class LuaTest
{
    public static LuaScriptMgr New()
    {
        LuaScriptMgr mgr = new LuaScriptMgr();
        LuaBinder.Bind(mgr.L);
        return mgr;
    }

    /// <summary>
    /// What the action printed on the console, Debug.Log and the host's errors included.
    /// </summary>
    public static string Capture(Action action)
    {
        TextWriter out_writer = Console.Out, error_writer = Console.Error;
        StringWriter captured = new StringWriter();
        Console.SetOut(captured);
        Console.SetError(captured);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(out_writer);
            Console.SetError(error_writer);
        }
        return captured.ToString();
    }

    /// <summary>
    /// Runs the script through the host; the exit code and what it printed.
    /// </summary>
    public static (int, string) Host(string script)
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lua");
        File.WriteAllText(file, script);
        int code = 0;
        string output = Capture(() => code = global::Host.Main(new[] { file }));
        File.Delete(file);
        return (code, output);
    }
}
