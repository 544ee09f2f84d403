// Stand-in for the Unity player: starts the game's first scene and drives frames, taps and drags from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UserInterface.System;

/// <summary>
/// The console "player". It sets the game's folders, creates the first scene's only object (the one carrying
/// <c>Behaviour.Startup.StartUi</c>), runs frames and then reads one command per line:
/// <c>wait S</c>, <c>tap [Object.]Method</c> or <c>tap Label</c>, <c>drag X1 Y1 X2 Y2</c>, <c>look</c>, <c>quit</c>.
/// </summary>
public static class Program
{
    #region Constants

    private const string GameFolder = "001_LANTAVAN";
    private const int StartFrames = 5;
    private const int SettleFrames = 5;
    private const int DragSteps = 4;

    #endregion

    #region Start

    /// <summary>
    /// Arguments: <c>[GAME_FOLDER] [--save DIR]</c>.
    /// </summary>
    public static int Main(string[] args)
    {
        string gameFolder = null;
        string saveFolder = "save";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--save" && i + 1 < args.Length)
            {
                saveFolder = args[++i];
            }
            else if (gameFolder == null && !args[i].StartsWith("--"))
            {
                gameFolder = args[i];
            }
        }

        if (gameFolder == null)
        {
            gameFolder = FindGameFolder(Directory.GetCurrentDirectory()) ?? FindGameFolder(AppContext.BaseDirectory);
        }
        if (gameFolder == null || !Directory.Exists(gameFolder))
        {
            Console.Error.WriteLine("Game folder " + GameFolder + " not found; give it as the first argument.");
            return 1;
        }

        Start(gameFolder, saveFolder);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            if (line == "quit")
            {
                return 0;
            }
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("player: " + line + ": " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException.ToString() : e.Message));
            }
        }

        RunFrames(SettleFrames);
        return 0;
    }

    /// <summary>
    /// Sets the game's folders and starts the first scene: its only object carries StartUi.
    /// </summary>
    public static void Start(string gameFolder, string saveFolder)
    {
        Application.dataPath = Path.GetFullPath(gameFolder);
        Application.persistentDataPath = Path.GetFullPath(saveFolder);
        Directory.CreateDirectory(Application.persistentDataPath);

        EngineLoop.Reset();
        new GameObject("Startup").AddComponent<Behaviour.Startup.StartUi>();
        RunFrames(StartFrames);
    }

    /// <summary>
    /// The game folder found in this folder or one above it, or null.
    /// </summary>
    private static string FindGameFolder(string start)
    {
        for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
        {
            if (dir.Name == GameFolder)
            {
                return dir.FullName;
            }
            string candidate = Path.Combine(dir.FullName, GameFolder);
            if (Directory.Exists(candidate))
            {
                return candidate;
            }
        }
        return null;
    }

    #endregion

    #region Commands

    /// <summary>
    /// Runs one command line.
    /// </summary>
    public static void Run(string line)
    {
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string argument = space < 0 ? string.Empty : line.Substring(space + 1).Trim();

        switch (command)
        {
            case "wait":
                EngineLoop.Advance(float.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "tap":
                Tap(argument);
                break;
            case "drag":
                string[] n = argument.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                Drag(Number(n[0]), Number(n[1]), Number(n[2]), Number(n[3]));
                break;
            case "look":
                Look();
                break;
            default:
                Console.WriteLine("player: unknown command: " + line + " (wait S, tap [Object.]Method, tap Label, drag X1 Y1 X2 Y2, look, quit)");
                break;
        }
    }

    /// <summary>
    /// Calls the public parameterless method a button would call: on the named active object's components when
    /// the argument is <c>Object.Method</c>, else on the most recently created active object that has it (the top
    /// popup's control, else the current state's UI control). If no method matches, the argument is the label of a
    /// GUI button, pressed in the next frame. One frame runs afterwards.
    /// </summary>
    private static void Tap(string argument)
    {
        int dot = argument.LastIndexOf('.');
        bool called = false;
        if (dot > 0)
        {
            called = CallOn(argument.Substring(0, dot), argument.Substring(dot + 1));
        }
        if (!called)
        {
            called = CallOn(null, argument);
        }
        if (!called)
        {
            Console.WriteLine("player: press GUI button " + argument);
            GUI.Press(argument);
        }
        EngineLoop.Frame();
    }

    /// <summary>
    /// Calls the method on the newest active object (with that name, if given) that has it; false if none has.
    /// </summary>
    private static bool CallOn(string objectName, string methodName)
    {
        List<GameObject> objects = new List<GameObject>(EngineLoop.AllObjects);
        for (int i = objects.Count - 1; i >= 0; i--)
        {
            GameObject go = objects[i];
            if (go == null || !go.activeInHierarchy || (objectName != null && go.name != objectName))
            {
                continue;
            }
            foreach (Component component in go.GetComponentsInChildren<Component>())
            {
                if (component.gameObject != go)
                {
                    continue;
                }
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    Console.WriteLine("player: tap " + go.name + "." + component.GetType().Name + "." + methodName);
                    method.Invoke(component, null);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Presses at the start point, moves to the end point in a few steps and releases, one frame between each.
    /// </summary>
    private static void Drag(float x1, float y1, float x2, float y2)
    {
        Input.SetMouse(new Vector3(x1, y1, 0f), true);
        EngineLoop.Frame();
        for (int i = 1; i <= DragSteps; i++)
        {
            float t = (float)i / DragSteps;
            Input.SetMouse(new Vector3(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t, 0f), true);
            EngineLoop.Frame();
        }
        Input.SetMouse(new Vector3(x2, y2, 0f), false);
        EngineLoop.Frame();
    }

    /// <summary>
    /// Prints the screen as text: every active object showing text (path: text), the sprites of active Images,
    /// and the GUI labels drawn in the last frame.
    /// </summary>
    private static void Look()
    {
        Console.WriteLine("State: " + (StateMachine.State == null ? "none" : StateMachine.State.GetType().Name));
        GameObject popups = GameObject.Find("Popups");
        for (int i = 0; popups != null && i < popups.transform.childCount; i++)
        {
            GameObject popup = popups.transform.GetChild(i).gameObject;
            Console.WriteLine("Popup: " + popup.name + Buttons(popup.GetComponent<AnimatedPopupControl>()));
        }
        foreach (GameObject go in EngineLoop.AllObjects)
        {
            UiControl control = go != null && go.activeInHierarchy ? go.GetComponent<UiControl>() : null;
            if (control != null)
            {
                Console.WriteLine("Screen: " + go.name + Buttons(control));
            }
        }

        foreach (GameObject go in EngineLoop.AllObjects)
        {
            if (go == null || !go.activeInHierarchy)
            {
                continue;
            }
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
            {
                Console.WriteLine(PathOf(go) + ": " + text.text);
            }
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled && image.sprite != null && !string.IsNullOrEmpty(image.sprite.name))
            {
                Console.WriteLine(PathOf(go) + ": [sprite " + image.sprite.name + "]");
            }
        }

        if (GUI.LastDrawn.Count > 0)
        {
            Console.WriteLine("GUI: " + string.Join(" | ", GUI.LastDrawn));
        }
    }

    #endregion

    #region Helpers

    /// <summary>
    /// The buttons a control offers: the public parameterless methods its own type declares.
    /// </summary>
    private static string Buttons(Component control)
    {
        if (control == null)
        {
            return string.Empty;
        }
        List<string> names = new List<string>();
        foreach (MethodInfo method in control.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            if (method.GetParameters().Length == 0 && method.ReturnType == typeof(void) && !method.IsSpecialName)
            {
                names.Add(method.Name);
            }
        }
        return names.Count == 0 ? string.Empty : " [tap " + string.Join(", ", names) + "]";
    }

    /// <summary>
    /// Runs this many frames.
    /// </summary>
    private static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineLoop.Frame();
        }
    }

    /// <summary>
    /// The object's path from its root, names joined with '/'.
    /// </summary>
    private static string PathOf(GameObject go)
    {
        StringBuilder path = new StringBuilder(go.name);
        for (Transform parent = go.transform.parent; parent != null; parent = parent.parent)
        {
            path.Insert(0, parent.gameObject.name + "/");
        }
        return path.ToString();
    }

    /// <summary>
    /// A number written with a '.' decimal point.
    /// </summary>
    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    #endregion
}
