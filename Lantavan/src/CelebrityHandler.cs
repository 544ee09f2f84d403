using System;
using System.Collections.Generic;
using UnityEngine;
using LANTAVAN.Server;

/// <summary>
/// The celebrities: which are unlocked (every requirement item owned), which one visits today, how
/// many of its puzzles have been played, and which requirement items the player has been told of.
/// The celebrity of the day stays for as many puzzles as it has requirements.
/// </summary>
public static class CelebrityHandler
{
    private const string _PREF_DAY = "CelebrityDay";
    private const string _PREF_ID = "CelebrityId";
    private const string _PREF_SEEN = "CelebritySeen";

    private static CelebritySavedInfo _saved;

    private static HashSet<string> _seenProducts;

    #region Properties

    /// <summary>
    /// Today's visit, or null when no celebrity visits or today's visit is over. Chooses today's
    /// celebrity at random from the unlocked ones the first time it is read on a new day, and again
    /// while none had been unlocked.
    /// </summary>
    public static CelebritySavedInfo VisitingCelebrity
    {
        get
        {
            CelebritySavedInfo info = GetSavedInfo();
            if (info.chosenCelebrity == null || info.puzzlesSeen >= info.chosenCelebrity.requirements.Count)
            {
                return null;
            }
            return info;
        }
    }

    /// <summary>
    /// The celebrities whose requirement items are all owned.
    /// </summary>
    public static ICollection<Celebrity> CelebsUnlocked
    {
        get
        {
            var unlocked = new List<Celebrity>();
            for (int i = 0; i < CelebrityStandin.celebrities.Count; i++)
            {
                Celebrity celebrity = CelebrityStandin.celebrities[i];
                bool owned = true;
                for (int j = 0; j < celebrity.requirements.Count; j++)
                {
                    owned &= WalletAssistant.DurablePurchases.Contains(celebrity.requirements[j].targetItem);
                }

                if (owned)
                {
                    unlocked.Add(celebrity);
                }
            }
            return unlocked;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Counts one more puzzle played with today's celebrity. The count is a requirement offset and stops at the
    /// last one, so the celebrity stays for the day (the win popup reads it again right after counting).
    /// </summary>
    public static void IterateCelebritySeenCount()
    {
        CelebritySavedInfo info = VisitingCelebrity;
        if (info == null || info.puzzlesSeen >= info.chosenCelebrity.requirements.Count - 1)
        {
            return;
        }

        info.puzzlesSeen++;
        Save(info);
    }

    /// <summary>
    /// How many of the celebrity's toots should have appeared by now: the number of its
    /// progression targets the completed levels have reached.
    /// </summary>
    public static int DetermineCelebrityAppearance(Celebrity celeb)
    {
        int completed = Mediators.ProgressionMediator.GetCompletedLevels();
        int appearances = 0;
        for (int i = 0; i < celeb.tootProgressionTargets.Count; i++)
        {
            if (completed >= celeb.tootProgressionTargets[i])
            {
                appearances++;
            }
        }
        return appearances;
    }

    /// <summary>
    /// Rebuilds the seen products from the celebrity toots recorded as shown.
    /// </summary>
    public static void UpdateCelebSeenProducts()
    {
        _seenProducts = new HashSet<string>();
        List<int> shown = GameStateAssistant.TootsShown;
        for (int i = 0; i < CelebrityStandin.celebrities.Count; i++)
        {
            List<CelebrityRequirement> requirements = CelebrityStandin.celebrities[i].requirements;
            for (int j = 0; j < requirements.Count; j++)
            {
                if (shown.Contains(requirements[j].tootId))
                {
                    _seenProducts.Add(requirements[j].targetItem);
                }
            }
        }
    }

    private static CelebritySavedInfo GetSavedInfo()
    {
        int today = Today();
        if (_saved == null && PlayerPrefs.GetInt(_PREF_DAY) == today)
        {
            int id = PlayerPrefs.GetInt(_PREF_ID, -1);
            Celebrity celebrity = id >= 0 && id < CelebrityStandin.celebrities.Count ? CelebrityStandin.celebrities[id] : null;
            _saved = new CelebritySavedInfo(DateTime.Now.Date, celebrity, PlayerPrefs.GetInt(_PREF_SEEN));
        }

        if (_saved == null || _saved.date != DateTime.Now.Date || _saved.chosenCelebrity == null)
        {
            var unlocked = new List<Celebrity>(CelebsUnlocked);
            Celebrity chosen = unlocked.Count == 0 ? null : unlocked[UnityEngine.Random.Range(0, unlocked.Count)];
            _saved = new CelebritySavedInfo(DateTime.Now.Date, chosen);
            Save(_saved);
        }
        return _saved;
    }

    private static void Save(CelebritySavedInfo info)
    {
        PlayerPrefs.SetInt(_PREF_DAY, Today());
        PlayerPrefs.SetInt(_PREF_ID, info.chosenCelebrity == null ? -1 : info.chosenCelebrity.id);
        PlayerPrefs.SetInt(_PREF_SEEN, info.puzzlesSeen);
    }

    private static int Today()
    {
        return (int)(DateTime.Now.Date - DateTime.MinValue).TotalDays;
    }

    #endregion
}
