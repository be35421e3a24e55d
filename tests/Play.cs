using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh install started through the host: no saved prefs, the main menu loaded. Commands go
/// through the host as a player types them.
/// </summary>
public abstract class Play
{
    protected string opening;

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        foreach (Type type in new[] { typeof(GameManager), typeof(Preferences), typeof(GSF_InAppController) })
            type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Engine.quit = false;
        opening = Open();
    }

    /// <summary>Starts the game again from the main menu, a new visit.</summary>
    protected static string Open()
    {
        return Capture(() => Host.Start());
    }

    protected static string Do(params string[] commands)
    {
        return Capture(() => { foreach (string command in commands) Host.Run(command); });
    }

    static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static List<string> Shown { get { return Host.Show(); } }

    /// <summary>Unlocks up to level n, chooses it in the level select and closes its story board.</summary>
    protected static void Level(int n)
    {
        Preferences.Instance.LevelUnlock = Math.Max(n, Preferences.Instance.LevelUnlock);
        Do("click Play", "click Level" + n, "wait 3", "click closeObjective");
    }
}
