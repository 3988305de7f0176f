using System;
using System.Threading;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Does the engine's part for the game's Lua scripts and no more: creates the Lua state, binds the
/// project's wraps, runs the script named on the command line, then runs frames (the pending Start
/// methods, then the script's global Update) until Update returns true or there is none.
/// </summary>
public static class Host
{
    public static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- <script.lua>");
            return 2;
        }
        Screen.SetResolution(1280, 720, false);
        LuaScriptMgr mgr = new LuaScriptMgr();
        LuaBinder.Bind(mgr.L);
        try
        {
            mgr.DoFile(args[0]);
            while (true)
            {
                MonoBehaviour.RunStarts();
                LuaFunction update = mgr.GetLuaFunction("Update");
                if (update == null)
                    return 0;
                object[] done = update.Call();
                if (done.Length > 0 && true.Equals(done[0]))
                    return 0;
                Thread.Sleep(16);
            }
        }
        catch (LuaException e)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
    }
}
