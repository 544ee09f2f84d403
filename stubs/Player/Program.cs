// Stand-in for the Unity player: starts the game's first scene (or a test scene) and drives frames, taps and drags from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UserInterface.System;

/// <summary>
/// The console "player". It sets the game's folders, creates the first scene's only object (the one carrying
/// <c>Behaviour.Startup.StartUi</c>) or, when asked, a test scene's object, runs frames and then reads one command
/// per line: <c>wait S</c>, <c>tap [Object.]Method</c> or <c>tap Label</c>, <c>drag X1 Y1 X2 Y2</c>, <c>look</c>, <c>quit</c>.
/// </summary>
public static class Program
{
    #region Constants

    private const string GameFolder = "Lantavan";
    private const string ScenesFolder = "Scenes/";
    private const int StartFrames = 5;
    private const int SettleFrames = 5;
    private const int DragSteps = 4;
    private const string ColorLetters = "RGBYPO";

    #endregion

    #region Start

    /// <summary>
    /// Arguments: <c>[GAME_FOLDER] [--save DIR] [--scene NAME]</c>.
    /// </summary>
    public static int Main(string[] args)
    {
        string gameFolder = null;
        string saveFolder = "save";
        string scene = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--save" && i + 1 < args.Length)
            {
                saveFolder = args[++i];
            }
            else if (args[i] == "--scene" && i + 1 < args.Length)
            {
                scene = args[++i];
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

        if (!Start(gameFolder, saveFolder, scene))
        {
            Console.Error.WriteLine("Scene " + scene + " not found: Demo, AppsFlyerDemo or SocialModuleDemo.");
            return 1;
        }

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
    /// Sets the game's folders and starts the first scene, whose only object carries StartUi, or instead the named
    /// test scene: its only object, named after the scene, is the prefab <c>Scenes/NAME</c> (the test screen's
    /// component with its parts). False if there is no such scene.
    /// </summary>
    public static bool Start(string gameFolder, string saveFolder, string scene = null)
    {
        Application.dataPath = Path.GetFullPath(gameFolder);
        Application.persistentDataPath = Path.GetFullPath(saveFolder);
        Directory.CreateDirectory(Application.persistentDataPath);

        EngineLoop.Reset();
        if (scene == null)
        {
            new GameObject("Startup").AddComponent<Behaviour.Startup.StartUi>();
        }
        else
        {
            GameObject prefab = Resources.Load<GameObject>(ScenesFolder + scene);
            if (prefab == null)
            {
                return false;
            }
            UnityEngine.Object.Instantiate(prefab).name = scene;
        }
        RunFrames(StartFrames);
        return true;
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
                string[] coordinates = argument.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                Drag(Number(coordinates[0]), Number(coordinates[1]), Number(coordinates[2]), Number(coordinates[3]));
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
    /// Calls the public parameterless method a button would call: for <c>Object.Method</c>, on the named active
    /// object's components; else on the top popup's control, else on the current screen's control. Failing those,
    /// the argument is the label of a GUI button drawn in the last frame, pressed in the next frame. A tap that
    /// finds none of these says so. One frame runs afterwards.
    /// </summary>
    private static void Tap(string argument)
    {
        int dot = argument.LastIndexOf('.');
        bool called = dot > 0 && CallOn(argument.Substring(0, dot), argument.Substring(dot + 1));
        if (!called && !Call(TopPopupControl(), argument) && !Call(ScreenControl(), argument))
        {
            Console.WriteLine(GUI.Press(argument) ? "player: press GUI button " + argument
                : "player: tap " + argument + ": no such object, no control with that method and no GUI button with that label");
        }
        EngineLoop.Frame();
    }

    /// <summary>
    /// Calls the method on the newest active object with that name that has it; false if none has.
    /// </summary>
    private static bool CallOn(string objectName, string methodName)
    {
        List<GameObject> objects = new List<GameObject>(EngineLoop.AllObjects);
        for (int i = objects.Count - 1; i >= 0; i--)
        {
            GameObject go = objects[i];
            if (go == null || !go.activeInHierarchy || go.name != objectName)
            {
                continue;
            }
            foreach (Component component in go.GetComponentsInChildren<Component>())
            {
                if (component.gameObject == go && Call(component, methodName))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Calls the component's public parameterless method of that name; false if it has none.
    /// </summary>
    private static bool Call(Component component, string methodName)
    {
        MethodInfo method = component == null ? null
            : component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
        if (method == null)
        {
            return false;
        }
        Console.WriteLine("player: tap " + component.gameObject.name + "." + component.GetType().Name + "." + methodName);
        method.Invoke(component, null);
        return true;
    }

    /// <summary>
    /// The control of the top (last opened) popup, or null when no popup is open.
    /// </summary>
    private static AnimatedPopupControl TopPopupControl()
    {
        GameObject popups = GameObject.Find("Popups");
        for (int i = popups == null ? -1 : popups.transform.childCount - 1; i >= 0; i--)
        {
            GameObject popup = popups.transform.GetChild(i).gameObject;
            if (popup.activeInHierarchy)
            {
                return popup.GetComponent<AnimatedPopupControl>();
            }
        }
        return null;
    }

    /// <summary>
    /// The UI control of the current state (screen), or null.
    /// </summary>
    private static UiControl ScreenControl()
    {
        UiState state = StateMachine.State as UiState;
        return state == null ? null : state.GetControl<UiControl>();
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
    /// Prints the screen as text: the state, the popups and screen with their tap methods, the match board, every
    /// active object showing text (path: text), the sprites of active Images and how far they are turned, where
    /// the controls that take a drag sit, and the GUI labels drawn in the last frame.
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
        if (FieldAssistant.main != null && FieldAssistant.main.gameObject.activeInHierarchy && FieldAssistant.main.field != null)
        {
            Console.WriteLine("Board: " + Board(FieldAssistant.main));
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
            if (image != null && image.enabled && go.transform.localEulerAngles.z != 0f)
            {
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: [turned {1:0} degrees clockwise]",
                    PathOf(go), ((360f - go.transform.localEulerAngles.z) % 360f + 360f) % 360f));
            }
            IPointerDownHandler draggable = go.GetComponent<IPointerDownHandler>();
            RectTransform rect = go.transform as RectTransform;
            if (draggable != null && rect != null && rect.sizeDelta.x > 0f && rect.sizeDelta.y > 0f)
            {
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: [{1}: drag within {2}x{3} around {4} {5}]",
                    PathOf(go), draggable.GetType().Name, rect.sizeDelta.x, rect.sizeDelta.y, rect.position.x, rect.position.y));
            }
        }

        if (GUI.LastDrawn.Count > 0)
        {
            Console.WriteLine("GUI: " + string.Join(" | ", GUI.LastDrawn));
        }
    }

    /// <summary>
    /// The board as text: a header, then one row per line, top row first. Chips are their colour letter
    /// (R G B Y P O), S a stone, D a droppable, '.' an empty slot; a second character marks a bomb '*', a burner '!'
    /// or jelly '~'. '|' and '-' are walls; blanks are cells without slot.
    /// </summary>
    private static string Board(FieldAssistant board)
    {
        LevelProfile profile = MatchMediator.CurrentProfile;
        SessionAssistant session = SessionAssistant.main;
        StringBuilder text = new StringBuilder();
        text.AppendFormat("Level {0}  {1}  Score {2}  Target {3}", MatchMediator.CurrentLevelIndex + 1,
            (profile.limitation == LimitationType.Moves) ? "Moves " + session.MovesRemaining : "Time " + Mathf.CeilToInt(session.timeLeft),
            session.score, TargetText(board, profile));
        text.AppendLine();
        text.AppendFormat("Cell {0}px from the bottom left; cell (x, y) centre = ((x + 0.5) * {0}, (y + 0.5) * {0})", ControlAssistant.CellSize());
        text.AppendLine();

        for (int y = board.field.height - 1; y >= 0; y--)
        {
            text.Append(y).Append(' ');
            for (int x = 0; x < board.field.width; x++)
            {
                Slot slot = board.GetSlot(x, y);
                text.Append(CellText(slot));
                text.Append((slot != null && slot.HasWall(Side.Right)) ? '|' : ' ');
            }
            text.AppendLine();

            if (y > 0)
            {
                StringBuilder walls = new StringBuilder("  ");
                bool any = false;
                for (int x = 0; x < board.field.width; x++)
                {
                    bool wall = board.GetSlot(x, y) != null && board.GetSlot(x, y).HasWall(Side.Bottom);
                    any |= wall;
                    walls.Append(wall ? "-- " : "   ");
                }
                if (any)
                {
                    text.AppendLine(walls.ToString());
                }
            }
        }

        text.Append("  ");
        for (int x = 0; x < board.field.width; x++)
        {
            text.Append(x).Append(x < 10 ? "  " : " ");
        }
        return text.ToString();
    }

    /// <summary>
    /// What is left to reach the level's target.
    /// </summary>
    private static string TargetText(FieldAssistant board, LevelProfile profile)
    {
        switch (profile.target)
        {
            case FieldTarget.Jelly:
                return "jelly left " + board.JellyRemaining;
            case FieldTarget.Block:
                return "stones " + board.StonesCrumbled + "/" + profile.targetAmount;
            case FieldTarget.SugarDrop:
                return "droppables " + board.DroppablesCollected + "/" + profile.targetAmount;
            default:
                return "score " + profile.stars[0];
        }
    }

    /// <summary>
    /// A cell's two characters: what it holds and its mark.
    /// </summary>
    private static string CellText(Slot slot)
    {
        if (slot == null)
        {
            return "  ";
        }

        Chip chip = slot.Chip;
        char letter = '.';
        char mark = (slot.jelly != null) ? '~' : ' ';
        if (chip != null)
        {
            if (chip.GetComponent<StoneChip>() != null)
            {
                letter = 'S';
            }
            else if (chip.chipType == "Droppable")
            {
                letter = 'D';
            }
            else if (chip.id >= 0 && chip.id < ColorLetters.Length)
            {
                letter = ColorLetters[chip.id];
            }

            if (chip.GetComponent<BaseBomb>() != null)
            {
                mark = '*';
            }
            else if (chip.GetComponent<BurnerChip>() != null)
            {
                mark = '!';
            }
        }
        return new string(new[] { letter, mark });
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
