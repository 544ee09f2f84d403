using System;
using System.Collections.Generic;
using LANTAVAN.Localization;
using LANTAVAN.Server;
using SocialModule;
using UnityEngine;

using SocialData = LANTAVAN.Server.Core.LocalData.SocialData;
using ServerSocialData = LANTAVAN.Server.Core.ServerData.SocialData;

/// <summary>
/// Friends for leaderboards, pictures, invites and requests. Friends' progress comes from the server's
/// "SocialData" class; while not logged in to Facebook, every player there is shown as a bot.
/// </summary>
public static class FriendMediator
{
    #region Variables

    private const string _SOCIAL_DATA_CLASS = "SocialData";
    private const int _FETCH_TIMEOUT = 10;
    private const int _FETCH_LIMIT = 1000;

    #endregion

    #region Leaderboards

    /// <summary>
    /// Friends (or bots) by restaurant worth, highest first; a null list on failure.
    /// </summary>
    public static void RetrieveTopRestaurants(Action<Result, List<SocialPlayer>> callback)
    {
        RetrievePlayers((result, players) =>
        {
            if (players != null)
            {
                players.Sort((a, b) => b.Data.Restaurant.Value.CompareTo(a.Data.Restaurant.Value));
            }
            callback(result, players);
        });
    }

    /// <summary>
    /// Friends (or bots) by their score on the level, highest first; a null list on failure.
    /// </summary>
    public static void RetrieveFriendsOrderedByScore(int level, Action<Result, IEnumerable<SocialPlayer>> callback)
    {
        RetrievePlayers((result, players) =>
        {
            if (players != null)
            {
                players.Sort((a, b) => Score(b, level).CompareTo(Score(a, level)));
            }
            callback(result, players);
        });
    }

    /// <summary>
    /// The player, as the Facebook user while logged in, with their own stars, scores and restaurant.
    /// </summary>
    public static SocialPlayer UserAsSocialPlayer()
    {
        ISocialUser user = SocialMediator.LoggedInToFb()
            ? SocialMediator.Facebook.User
            : new SocialUser(string.Empty, UserAssistant.User.Username, string.Empty);
        SocialData data = new SocialData(GameStateAssistant.LevelStars, GameStateAssistant.LevelScores, UserAssistant.User.GameState.RestaurantData);
        return new SocialPlayer(user, data);
    }

    #endregion

    #region Pictures

    public static void RetrieveProfilePicture(string id, Action<Result, Texture2D> callback)
    {
        SocialMediator.Facebook.RetrieveProfilePicture(id, callback);
    }

    public static void RetrieveProfilePicture(ISocialUser user, Action<Result, Texture2D> callback)
    {
        SocialMediator.Facebook.RetrieveProfilePicture(user, callback);
    }

    #endregion

    #region Requests

    /// <summary>
    /// Invites the friends who do not play yet, and calls back whatever the outcome.
    /// </summary>
    public static void InviteFriends(Action<Result> callback)
    {
        SocialMediator.Facebook.RetrieveInvitableFriends((result, friends) =>
        {
            if (!result.Succeeded)
            {
                callback(result);
                return;
            }
            SendRequest(friends, "inviteRequestTitle", "inviteRequestMessage", callback);
        });
    }

    /// <summary>
    /// Asks the friends who play for lives, and calls back whatever the outcome.
    /// </summary>
    public static void RequestLives(Action<Result> callback)
    {
        SocialMediator.Facebook.RetrieveFriends((result, friends) =>
        {
            if (!result.Succeeded)
            {
                callback(result);
                return;
            }
            SendRequest(friends, "lifeRequestTitle", "lifeRequestMessage", callback);
        }, false);
    }

    #endregion

    #region Private Methods

    private static void SendRequest(List<ISocialUser> friends, string titleKey, string messageKey, Action<Result> callback)
    {
        List<string> ids = friends.ConvertAll(friend => friend.Id);
        SocialMediator.Facebook.SendRequest(ids, LocalizationMediator.Localize(messageKey), LocalizationMediator.Localize(titleKey), (result, sent) => callback(result));
    }

    /// <summary>
    /// The players with their progress: the Facebook friends who have progress on the server while logged in,
    /// otherwise every player on the server as a bot.
    /// </summary>
    private static void RetrievePlayers(Action<Result, List<SocialPlayer>> callback)
    {
        ApiAssistant.FetchServerObjects<ServerSocialData>(_SOCIAL_DATA_CLASS, "Id", string.Empty, fetch =>
        {
            if (!fetch.isSuccessful)
            {
                callback(new Result(false, fetch.error), null);
                return;
            }

            if (!SocialMediator.LoggedInToFb())
            {
                callback(new Result(true, null), fetch.payload.ConvertAll(data => new SocialPlayer(new SocialUser(data.Id, data.Name, string.Empty), ToLocal(data))));
                return;
            }

            SocialMediator.Facebook.RetrieveFriends((result, friends) =>
            {
                if (!result.Succeeded)
                {
                    callback(result, null);
                    return;
                }
                List<SocialPlayer> players = new List<SocialPlayer>();
                foreach (ISocialUser friend in friends)
                {
                    ServerSocialData data = fetch.payload.Find(entry => entry.Id == friend.Id);
                    if (data != null)
                    {
                        players.Add(new SocialPlayer(friend, ToLocal(data)));
                    }
                }
                callback(result, players);
            }, false);
        }, _FETCH_TIMEOUT, _FETCH_LIMIT, string.Empty);
    }

    private static SocialData ToLocal(ServerSocialData data)
    {
        return new SocialData(data.Stars, data.Scores, data.Restaurant);
    }

    /// <summary>
    /// The player's score on the level; 0 when they have none.
    /// </summary>
    private static int Score(SocialPlayer player, int level)
    {
        return player.Data.Scores.Count > level ? player.Data.Scores[level] : 0;
    }

    #endregion
}
