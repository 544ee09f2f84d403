using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The toot catalogue, read once from the Resources data file "FeedMessages" (a JSON list of
/// {id, type, text}; type is a FeedHandler.FeedType name). The text is the fallback for the
/// localized "toot<id>" term.
/// </summary>
public static class FeedMessageInformation
{
    private const string _DATA_FILE = "FeedMessages";

    public static List<FeedMessage> messages;

    private static Dictionary<int, FeedMessage> _byId = new Dictionary<int, FeedMessage>();

    static FeedMessageInformation()
    {
        messages = new List<FeedMessage>();
        JsonData entries = JsonMapper.ToObject(Resources.Load<TextAsset>(_DATA_FILE).text);
        for (int i = 0; i < entries.Count; i++)
        {
            JsonData entry = entries[i];
            var type = (FeedHandler.FeedType)Enum.Parse(typeof(FeedHandler.FeedType), (string)entry["type"]);
            var message = new FeedMessage((string)entry["text"], type, (int)entry["id"]);
            messages.Add(message);
            _byId[message.id] = message;
        }
    }

    /// <summary>
    /// The toot with this id, or null when there is none.
    /// </summary>
    public static FeedMessage GetToot(int id)
    {
        FeedMessage message;
        _byId.TryGetValue(id, out message);
        return message;
    }

    /// <summary>
    /// The type of the toot with this id; Unknown when there is none.
    /// </summary>
    public static FeedHandler.FeedType GetTootType(int id)
    {
        FeedMessage message = GetToot(id);
        return message == null ? FeedHandler.FeedType.Unknown : message.type;
    }

    /// <summary>
    /// The first celebrity, in list order, whose requirement toots or post-visit toots hold the
    /// id; null when the toot belongs to no celebrity.
    /// </summary>
    public static Celebrity DetermineTweetOwnership(int tootId)
    {
        List<Celebrity> celebrities = CelebrityStandin.celebrities;
        for (int i = 0; i < celebrities.Count; i++)
        {
            Celebrity celebrity = celebrities[i];
            for (int j = 0; j < celebrity.requirements.Count; j++)
            {
                if (celebrity.requirements[j].tootId == tootId)
                {
                    return celebrity;
                }
            }

            if (celebrity.postVisitToots != null && celebrity.postVisitToots.Contains(tootId))
            {
                return celebrity;
            }
        }
        return null;
    }
}
