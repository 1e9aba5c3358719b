/*
 * Puts each test on a fresh launch of the game. Launch resets the engine, sets the data and
 * file-server folders, puts every captured static back and loads scene 0. RunUntilRange then steps
 * frames toward the range scene, and Log captures what the scripts print. Tests run one at a time
 * because they all share the engine and these statics.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh launch of the game in temp folders: the engine and the scripts' statics reset.</summary>
public static class Host
{
    // The scripts' static fields as a new process starts with them.
    static readonly (FieldInfo, object)[] statics = typeof(GameModeSelection).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToArray();

    public static string Server => Path.Combine(AppContext.BaseDirectory, "fileserver");

    public static string NewFolder()
    {
        return Directory.CreateTempSubdirectory("gallery").FullName;
    }

    /// <summary>
    /// Copies every server file except the named one into a fresh temp folder, so that file's
    /// download gets the WWW stub's 404 error.
    /// </summary>
    public static string ServerWithout(string file)
    {
        string server = NewFolder();
        foreach (string f in Directory.GetFiles(Server).Where(f => Path.GetFileName(f) != file))
        {
            File.Copy(f, Path.Combine(server, Path.GetFileName(f)));
        }
        return server;
    }

    public static void Launch(string data, string server, string weapon = "kriss")
    {
        Engine.Reset();
        Engine.DataPath = data;
        Engine.FileServer = server;
        // Restoring the values captured when Host first loaded undoes whatever an earlier test
        // left in the scripts' statics.
        foreach ((FieldInfo field, object value) in statics)
        {
            field.SetValue(null, value);
        }
        // A fixed seed makes the scripts' random choices repeat from one launch to the next.
        UnityEngine.Random.InitState(1);
        Scenes.Register(weapon);
        Scenes.current = -1;
        Engine.Load(0);
    }

    /// <summary>
    /// Scene 2 is taken as the range. The loop stops there or once engine time passes the limit, so
    /// a stalled loading ends instead of hanging. The limit is an absolute Engine.Now, so a later
    /// call passes Now plus a span.
    /// </summary>
    public static void RunUntilRange(float seconds = 10f)
    {
        while (Scenes.current != 2 && Engine.Now < seconds)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// The console is restored in finally, so output goes back to it even when the action throws.
    /// </summary>
    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
