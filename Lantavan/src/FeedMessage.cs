/// <summary>
/// Holds a feed entry's type, id and fallback text; Message returns the localization for "toot"
/// plus id (id 7 looks up toot7), or the stored text when that lookup is null or empty.
/// </summary>
public class FeedMessage
{
	private string _message;
	public FeedHandler.FeedType type;
	public int id;

	public FeedMessage(string feedMessage, FeedHandler.FeedType feedType, int feedId)
	{
		_message = feedMessage;
		type = feedType;
		id = feedId;
	}

	public string Message
	{
        set { _message = value; }
		get
		{
			string message = LANTAVAN.Localization.LocalizationMediator.Localize ("toot" + id);
			if (string.IsNullOrEmpty (message))
				message = _message;
			return message;
		}
	}
}
