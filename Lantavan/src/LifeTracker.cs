using System;
using LANTAVAN.Localization;
using UnityEngine;

/// <summary>
/// The player's lives: one is taken per attempt and they come back one at a time, every
/// _REFILL_SECONDS, up to MaxLives. An unlimited period lets every attempt through. The state is
/// kept in PlayerPrefs as counts and UTC Unix times, so it runs on while the game is closed.
/// </summary>
public class LifeTracker
{
    # region Variables and Properties

    public const int MaxLives = 5;
    private const int _REFILL_SECONDS = 30 * 60;
    private const string _LIVES_KEY = "lives";
    private const string _NEXT_LIFE_KEY = "livesNextAt";
    private const string _UNLIMITED_KEY = "livesUnlimitedUntil";
    private const int _LIVES_FULL_NOTIFICATION = 1;

    private static LifeTracker _instance;

    public static LifeTracker Instance
    {
        get
        {
            if (_instance == null)
                _instance = new LifeTracker();
            return _instance;
        }
    }

    /// <summary>
    /// The lives there are now; a player who never spent one has MaxLives.
    /// </summary>
    public int Life
    {
        get
        {
            UpdateLives();
            return PlayerPrefs.GetInt(_LIVES_KEY, MaxLives);
        }
    }

    #endregion

    public bool UnlimitedLives()
    {
        return Now() < PlayerPrefs.GetInt(_UNLIMITED_KEY);
    }

    public bool IsFullLives()
    {
        return Life >= MaxLives;
    }

    /// <summary>
    /// The time left on the unlimited period when one runs, otherwise the time until the next
    /// life (zero when full).
    /// </summary>
    public TimeSpan GetRemaining()
    {
        if (UnlimitedLives())
            return TimeSpan.FromSeconds(PlayerPrefs.GetInt(_UNLIMITED_KEY) - Now());
        if (IsFullLives())
            return TimeSpan.Zero;
        return TimeSpan.FromSeconds(PlayerPrefs.GetInt(_NEXT_LIFE_KEY) - Now());
    }

    /// <summary>
    /// Spends one life, or none during an unlimited period. False when no life is left.
    /// </summary>
    public bool AttemptTakeLife()
    {
        if (UnlimitedLives())
            return true;

        int life = Life;
        if (life <= 0)
            return false;

        // The refill clock starts when the first life is spent.
        if (life >= MaxLives)
            PlayerPrefs.SetInt(_NEXT_LIFE_KEY, Now() + _REFILL_SECONDS);
        PlayerPrefs.SetInt(_LIVES_KEY, life - 1);

        // The player is told when every life is back.
        int untilFull = PlayerPrefs.GetInt(_NEXT_LIFE_KEY) - Now() + (MaxLives - life) * _REFILL_SECONDS;
        NotificationManager.SetNotification(LocalizationMediator.Localize("livesFullTitle"),
            LocalizationMediator.Localize("livesFullMessage"), untilFull, _LIVES_FULL_NOTIFICATION);
        return true;
    }

    public void Refill()
    {
        PlayerPrefs.SetInt(_LIVES_KEY, MaxLives);
        NotificationManager.CancelNotification(_LIVES_FULL_NOTIFICATION);
    }

    /// <summary>
    /// Adds the time to a running unlimited period, or starts one now.
    /// </summary>
    public void AddUnlimited(TimeSpan time)
    {
        int start = Math.Max(Now(), PlayerPrefs.GetInt(_UNLIMITED_KEY));
        PlayerPrefs.SetInt(_UNLIMITED_KEY, start + (int)time.TotalSeconds);
    }

    /// <summary>
    /// Gives back every life whose refill time has passed.
    /// </summary>
    private void UpdateLives()
    {
        int life = PlayerPrefs.GetInt(_LIVES_KEY, MaxLives);
        if (life >= MaxLives)
            return;

        int next = PlayerPrefs.GetInt(_NEXT_LIFE_KEY);
        int now = Now();
        while (life < MaxLives && now >= next)
        {
            life++;
            next += _REFILL_SECONDS;
        }
        PlayerPrefs.SetInt(_LIVES_KEY, life);
        PlayerPrefs.SetInt(_NEXT_LIFE_KEY, next);
    }

    private static int Now()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
