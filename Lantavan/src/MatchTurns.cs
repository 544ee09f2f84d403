using UnityEngine;
using System;

public static class MatchTurns
{
    # region Moves

    private static int _movesRemaining;
    public static int MovesRemaining
    {
        get { return _movesRemaining; }
        // Any assignment, even of the same value, resets the combo and the timer spawn mark.
        set
        {
            _movesRemaining = value;
            Combo = 0;
            LastTimerSpawnedOn = 0;
        }
    }

    #endregion

    #region Combo

    public static int Combo { get; private set; }
    private static readonly TimeSpan _bubbleBuffer = TimeSpan.FromSeconds(4);
    private static DateTime _lastBubble = DateTime.MinValue;

    /// <summary>
    /// Increases the combo and now and then shows a combo bubble.
    /// </summary>
    public static void AddCombo()
    {
        // If not set, determine whether voice over is on or off
        if(!_soundOptionSet)
        {
            SetSoundOption();
        }

        Combo++;

        if (Combo == 0) { return; }

        // Only every third combo. Also don't spawn too often.
        if (Combo % 3 != 0) { return; }
        // The gap is measured in wall-clock time, and because the start value is DateTime.MinValue
        // the first bubble is never held back.
        if ((DateTime.Now - _lastBubble) < _bubbleBuffer) { return; }

        // Combo 3 shows the normal bubble, and 6, 9 and later multiples show the large one.
        ComboBubble.Play(Combo > 3);
        _lastBubble = DateTime.Now;
    }

    # endregion

    # region Timer

    /// <summary>
    /// Determines when (move wise) the Time booster spawn on.
    /// </summary>
    public static int LastTimerSpawnedOn { get; set; }

    #endregion

    #region Voice-over

    private static bool _soundOptionSet = false;
    private static bool _voiceOption = false;

    private static void SetSoundOption()
    {
        // A missing key reads as 0, so voice is on unless a non-zero value was stored.
        if(PlayerPrefs.GetInt("voiceToggleOption") == 0)
        {
            _voiceOption = true;
        }
        else
        {
            _voiceOption = false;
        }

        _soundOptionSet = true;
    }

    public static void SetVoiceOption(bool state)
    {
        _voiceOption = state;
    }

    /// <summary>
    /// The value is only loaded from PlayerPrefs inside AddCombo, so until then this reports false
    /// unless SetVoiceOption was called.
    /// </summary>
    public static bool CanVoiceSoundPlay()
    {
        return _voiceOption;
    }

    #endregion
}
