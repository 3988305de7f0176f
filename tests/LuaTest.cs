using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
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
    /// Runs a chunk on the state through a file, as the host runs scripts.
    /// </summary>
    public static object[] Run(this LuaScriptMgr mgr, string chunk)
    {
        string file = Script(chunk);
        try
        {
            return mgr.DoFile(file);
        }
        finally
        {
            File.Delete(file);
        }
    }

    static string Script(string chunk)
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lua");
        File.WriteAllText(file, chunk);
        return file;
    }

    /// <summary>
    /// What the action printed on the console, Debug.Log included.
    /// </summary>
    public static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter captured = new StringWriter();
        Console.SetOut(captured);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return captured.ToString();
    }

    /// <summary>
    /// Runs the script through the host in a process of its own; the exit code and what it printed,
    /// the native side's lines included.
    /// </summary>
    public static (int, string) Host(string script)
    {
        string file = Script(script);
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        start.ArgumentList.Add(file);
        using Process host = Process.Start(start);
        Task<string> errors = host.StandardError.ReadToEndAsync();
        string output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        File.Delete(file);
        return (host.ExitCode, output + errors.Result);
    }
}
