/*
 * Caches the signed-in player's achievements from Unity's Social API and reports progress against
 * them. Init runs only when the game service reports a login, and it starts an asynchronous load
 * that fills the cache later. Lookups and updates call Init on first use and search the cache by
 * id from front to back. Progress reports for cached ids add to the stored percentage. An unknown
 * id gets a new achievement, which joins the cache only after its report succeeds.
 * InitialiseMockList gives an empty cache without a login or a load, and it leaves Initialised
 * false.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

using SocialMediator = SocialModule.SocialMediator;
using Log = LANTAVAN.Utilities.Log;

public static class Achievements
{
    /// <summary>
    /// Null until Init or InitialiseMockList runs; every reader checks for null and treats it as an
    /// empty cache.
    /// </summary>
    static List<IAchievement> _playerAchievements;

    /// <summary>
    /// Set only by Init, and only after a logged-in load has been requested.
    /// </summary>
    public static bool Initialised
    {
        get; private set;
    }

    public static void Init()
    {
        if (!SocialMediator.GameService.IsLoggedIn)
            return;

        // The list must exist before the load starts because the callback appends to it.
        // Initialised is set right after the request and before any results arrive, so lookups
        // made early can see an empty cache.
        _playerAchievements = new List<IAchievement>();
        LoadAchievements();
        Initialised = true;
    }

    public static void InitialiseMockList()
    {
        _playerAchievements = new List<IAchievement>();
    }

    #region iOS

    /// <summary>
    /// Reports the achievement.
    /// </summary>
    /// <param name="achievementID">Unique identifier </param>
    /// <param name="progress">Progression to report</param>
    [System.Runtime.InteropServices.DllImport("__Internal")]
    static extern void _ReportAchievement(string achievementID, float progress);

    #endregion

    static void LoadAchievements()
    {
        // The callback runs when results come back. A null array is logged, and an empty array
        // adds nothing.
        Social.LoadAchievements((IAchievement[] achievements) =>
        {
            if (achievements != null)
            {
                if (achievements.Length > 0)
                {
                    Debug.Log("Got " + achievements.Length + " achievement instances");
                    for (int i = 0; i < achievements.Length; i++)
                    {
                        _playerAchievements.Add(achievements[i]);
                    }
                }
            }
            else
            {
                Debug.Log("No achievements returned");
            }
        });
    }

    /// <summary>
    /// Returns false when not logged in, when the id is not cached, or when the cached entry is not
    /// completed.
    /// </summary>
    public static bool GetAchievementStatus(string id)
    {
        if (SocialMediator.GameService.IsLoggedIn)
        {
            if (!Initialised)
                Init();

            if (_playerAchievements != null)
            {
                for (int index = 0; index < _playerAchievements.Count; index++)
                {
                    if (_playerAchievements[index].id == id)
                    {
                        return _playerAchievements[index].completed;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns -1 when not logged in or when the id is not cached; otherwise the cast truncates, so
    /// 99.9 becomes 99.
    /// </summary>
    public static int GetPercentComplete(string id)
    {
        if (SocialMediator.GameService.IsLoggedIn)
        {
            if (!Initialised)
                Init();

            if (_playerAchievements != null)
            {
                for (int index = 0; index < _playerAchievements.Count; index++)
                {
                    if (_playerAchievements[index].id == id)
                    {
                        return (int)_playerAchievements[index].percentCompleted;
                    }
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// percentCompleted is an increment for cached ids but an absolute value for new ones: with 40
    /// cached, a call with 25 reports 65, while an uncached id reports 25 as given.
    /// </summary>
    public static void UpdateAchievement(string id, double percentCompleted)
    {

        if (!SocialMediator.GameService.IsLoggedIn)
            return;

        if (!Initialised)
            Init();

        IAchievement ach = CheckAchievementExists(id);
        if (ach != null)
        {
            // Completed achievements are not reported again, whatever increment is passed.
            if (ach.completed)
                return;

            // The cached achievement keeps the new total, so repeated calls before a reload add up.
            var progress = ach.percentCompleted;
            progress += percentCompleted;
            ach.percentCompleted = progress;
            Social.ReportProgress(ach.id, progress, result =>
            {
                if (result)
                    Debug.Log("Successfully reported progress");
                else
                    Debug.Log("Failed to report progress");
            });
        }
        else
        {
            IAchievement achievement = Social.CreateAchievement();
            achievement.id = id;
            achievement.percentCompleted = percentCompleted;
            // The new achievement is cached only when the report succeeds, so after a failed
            // report the next call creates it again.
            achievement.ReportProgress((bool result) =>
            {
                if (result)
                {
                    _playerAchievements.Add(achievement);
                    Debug.Log("Successfully reported progress");
                }
                else
                {
                    Debug.Log("Failed to report progress");
                }
            });
        }
    }

    /// <summary>
    /// Overwrites the cached percentage of every entry with this id, without adding to it and
    /// without reporting it.
    /// </summary>
    static void UpdateAchievementProgress(string id, double amnt)
    {
        if (_playerAchievements == null)
            return;

        for (int index = 0; index < _playerAchievements.Count; index++)
        {
            if (_playerAchievements[index].id == id)
                _playerAchievements[index].percentCompleted = amnt;
        }
    }

    /// <summary>
    /// Returns the first cached entry with a matching id, or null when none matches or the cache
    /// does not exist.
    /// </summary>
    static IAchievement CheckAchievementExists(string id)
    {
        if (_playerAchievements == null)
            return null;

        for (int index = 0; index < _playerAchievements.Count; index++)
        {
            if (_playerAchievements[index].id == id)
                return _playerAchievements[index];
        }
        return null;
    }
}
