using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game the way the player does: a copy of the game folder and the server stand-in (runs append to
/// the server's files), a fresh save folder, StartUi, then the player's own commands.
/// </summary>
public static class Game
{
    private static string _copy;

    /// <summary>
    /// The copied game folder (Lantavan, with stubs/Server beside it as in the repository).
    /// </summary>
    public static string Folder
    {
        get
        {
            if (_copy == null)
            {
                string repo = SourceFolder();
                while (!Directory.Exists(Path.Combine(repo, "Lantavan")))
                {
                    repo = Path.GetDirectoryName(repo);
                }
                string root = Path.Combine(Path.GetTempPath(), "lantavan-tests-" + Guid.NewGuid().ToString("N"));
                Copy(Path.Combine(repo, "Lantavan", "Resources"), Path.Combine(root, "Lantavan", "Resources"));
                Copy(Path.Combine(repo, "stubs", "Server"), Path.Combine(root, "stubs", "Server"));
                _copy = Path.Combine(root, "Lantavan");
            }
            return _copy;
        }
    }

    /// <summary>
    /// Starts the game (or the named test scene) on a new save folder (or the given one, to restart on the same
    /// save) and returns it. What game classes keep of a save in static fields for the rest of the process is
    /// dropped first, as a new process would start without it.
    /// </summary>
    public static string Start(string save = null, string scene = null)
    {
        save = save ?? Path.Combine(Path.GetDirectoryName(Folder), "save-" + Guid.NewGuid().ToString("N"));
        Forget(typeof(LANTAVAN.AssetLibrary.AssetLibraryAssistant), "_assetCatalogue", "_bundleCatalogue");
        Forget(typeof(CelebrityHandler), "_saved");
        Program.Start(Folder, save, scene);
        return save;
    }

    /// <summary>
    /// Runs player commands, one per argument.
    /// </summary>
    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    /// <summary>
    /// What the player's <c>look</c> prints.
    /// </summary>
    public static string Look()
    {
        return Output(() => Program.Run("look"));
    }

    /// <summary>
    /// Starts the game and taps from Title to Landing. Title's tip 40 is still open then, with Landing's tip 0
    /// queued behind it: two <c>tap Close</c> clear them.
    /// </summary>
    public static string ToLanding(string save = null)
    {
        save = Start(save);
        Do("wait 2", "tap TapStart", "wait 2");
        return save;
    }

    /// <summary>
    /// Collects what the game prints (Debug.Log and the SDK stand-ins) while the action runs.
    /// </summary>
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    private static void Forget(Type type, params string[] fields)
    {
        foreach (string field in fields)
        {
            type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
    }

    private static string SourceFolder([CallerFilePath] string path = null)
    {
        return Path.GetDirectoryName(path);
    }

    private static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from))
        {
            File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
        }
        foreach (string dir in Directory.GetDirectories(from))
        {
            Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }
}
