using System.Collections.Generic;
using UnityEngine;
using Purchasing;
using Mediators.Tutorial;

/// <summary>
/// Turns restaurant worth into a restaurant level (the patrons in line). Level 1 starts at worth
/// 0, and each level needs WORTH_STEP more worth than the one before: level 2 at 50, level 3 at
/// 150, level 4 at 300.
/// </summary>
public static class PatronQueue
{
    public const int WORTH_STEP = 50;
    public const int BONUS_PER_LEVEL = 10;

    #region Properties

    /// <summary>
    /// The player's worth: the summed value of every restaurant item owned.
    /// </summary>
    public static int Worth
    {
        get
        {
            var counted = new HashSet<string>();
            int worth = 0;
            List<RestaurantCategory> categories = ProductList.RestaurantCategories;
            for (int i = 0; categories != null && i < categories.Count; i++)
            {
                List<RestaurantProduct> products = categories[i].products;
                for (int j = 0; j < products.Count; j++)
                {
                    if (products[j].IsPurchased() && counted.Add(products[j].Id))
                    {
                        worth += Mathf.Max(0, products[j].Value);
                    }
                }
            }
            return worth;
        }
    }

    /// <summary>
    /// The player's restaurant level.
    /// </summary>
    public static int Level
    {
        get { return GetLevel(Worth); }
    }

    /// <summary>
    /// x is the player's level, y the progress through it, 0..1.
    /// </summary>
    public static Vector2 LevelPair
    {
        get { return GetLevelPair(Worth); }
    }

    /// <summary>
    /// The coins a first clear adds while the patron frame shows.
    /// </summary>
    public static int RewardBonus
    {
        get { return Level * BONUS_PER_LEVEL; }
    }

    #endregion

    #region Methods

    public static int GetLevel(int worth)
    {
        int level = 1;
        while (LevelStart(level + 1) <= worth)
        {
            level++;
        }
        return level;
    }

    /// <summary>
    /// The level pair the player would have with this much more worth.
    /// </summary>
    public static Vector2 PreviewPatronsInLine(int addedValue)
    {
        return GetLevelPair(Worth + Mathf.Max(0, addedValue));
    }

    /// <summary>
    /// The patron frame (and its bonus) stays hidden until the restaurant has been introduced.
    /// </summary>
    public static bool ShouldHidePatronFrame()
    {
        return !TutorialMediator.CheckPointsCleared.Contains("restaurant");
    }

    private static Vector2 GetLevelPair(int worth)
    {
        int level = GetLevel(worth);
        int start = LevelStart(level);
        return new Vector2(level, (float)(worth - start) / (LevelStart(level + 1) - start));
    }

    private static int LevelStart(int level)
    {
        return WORTH_STEP * level * (level - 1) / 2;
    }

    #endregion
}
