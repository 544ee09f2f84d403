using System;
using UnityEngine;
using UserInterface.States;
using UserInterface.System;

/// <summary>
/// The façade of the running match: loads a level's profile from Resources/Levels and starts a new board
/// for it, and passes the match's events on.
/// </summary>
public static class MatchMediator
{
    private const string _LEVEL_FOLDER = "Levels/";
    private const string _MATCH_RESOURCE = "Match";

    /// <summary>
    /// The match's objects (session, board, input, pools, camera).
    /// </summary>
    private static GameObject _match;

    public static LevelProfile CurrentProfile { get; private set; }

    /// <summary>
    /// Zero-based.
    /// </summary>
    public static int CurrentLevelIndex { get; private set; }

    /// <summary>
    /// The name of the loaded level file in Resources/Levels, e.g. "Level1".
    /// </summary>
    public static string CurrentLevelResource { get; private set; }

    /// <summary>
    /// While true, match input is blocked.
    /// </summary>
    public static bool InputStop;

    /// <summary>
    /// Fires when the player makes a match.
    /// </summary>
    public static event Action OnMatch;

    /// <summary>
    /// Loads level file "Level{levelIndex + 1}" and starts it. False when there is no such file.
    /// </summary>
    public static bool LoadLevel(int levelIndex)
    {
        if (!LoadProfile("Level" + (levelIndex + 1)))
        {
            return false;
        }

        CurrentLevelIndex = levelIndex;
        StartMatch();
        return true;
    }

    /// <summary>
    /// Loads a level file by name and starts it; the level index stays as it was.
    /// </summary>
    public static void LoadLevelResource(string resource)
    {
        if (LoadProfile(resource))
        {
            StartMatch();
        }
    }

    private static bool LoadProfile(string resource)
    {
        LevelProfile profile = ReadProfile(resource);
        if (profile == null)
        {
            return false;
        }

        CurrentProfile = profile;
        CurrentLevelResource = resource;
        return true;
    }

    /// <summary>
    /// The profile in a level file; null when there is no such file.
    /// </summary>
    private static LevelProfile ReadProfile(string resource)
    {
        TextAsset level = Resources.Load<TextAsset>(_LEVEL_FOLDER + resource);
        return (level != null) ? LevelProfile.FromJson(level.text) : null;
    }

    /// <summary>
    /// The look of a level before it is played: Quest, Hard or Normal (also when there is no such level).
    /// </summary>
    public static LevelType GetLevelType(int levelIndex)
    {
        LevelProfile profile = ReadProfile("Level" + (levelIndex + 1));
        if (profile == null)
        {
            return LevelType.Normal;
        }
        return profile.isQuestLevel ? LevelType.Quest : (profile.isHardLevel ? LevelType.Hard : LevelType.Normal);
    }

    /// <summary>
    /// Replaces any running match with a new one. The match lives under the game screen's UI, so leaving
    /// the game state removes it.
    /// </summary>
    private static void StartMatch()
    {
        if (_match != null)
        {
            _match.SetActive(false);
            UnityEngine.Object.Destroy(_match);
        }

        InputStop = false;
        ControlAssistant.LockGameControl = false;
        BurnerChip.lossReported = false;
        SpecialSpawnTracker.Reset();
        MatchTurns.MovesRemaining = (CurrentProfile.limitation == LimitationType.Moves) ? CurrentProfile.limit : 0;

        _match = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(_MATCH_RESOURCE));
        if (GameControl.Instance != null)
        {
            _match.transform.SetParent(GameControl.Instance.transform, false);
        }

        SessionAssistant.main.Begin(CurrentProfile);
    }

    public static bool IsQuestLevel()
    {
        return CurrentProfile != null && CurrentProfile.isQuestLevel;
    }

    /// <summary>
    /// Leaves the match for the Landing screen; the board goes with the game screen.
    /// </summary>
    public static void QuitLevel()
    {
        StateMachine.LoadNewState(new LandingState());
    }

    public static void LoseFromBurner()
    {
        SessionAssistant.main.LoseFromBurner();
    }

    /// <summary>
    /// The droppables still to collect; 0 unless the level's target is droppables.
    /// </summary>
    public static int DroppablesRemaining()
    {
        if (CurrentProfile.target != FieldTarget.SugarDrop)
        {
            return 0;
        }
        return Mathf.Max(0, CurrentProfile.targetAmount - FieldAssistant.main.DroppablesCollected);
    }

    /// <summary>
    /// Announces the player's match.
    /// </summary>
    internal static void RaiseMatch()
    {
        if (OnMatch != null)
        {
            OnMatch();
        }
    }
}
