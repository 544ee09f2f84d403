/*
 * Drives the in-game feed of short messages (toots): it decides which message to show, builds a
 * popup from feedPrefab under the "Tooter" object and keeps at most one popup at a time through
 * currentFeedObject. A message comes, in order of precedence, from an explicit message, a due
 * celebrity toot, the pending queue, or puzzle counters kept in PlayerPrefs. IteratePuzzlesPlayed
 * and UpdateTootPriorityInformation feed those counters, and DetermineFeedMessage reads and resets
 * them. The celebrity path records shown toot ids through GameStateAssistant so a toot it returns
 * is marked seen. TriggerContinuedFeed and StopContinuedFeed start and cancel a delayed single
 * trigger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mediators.Tutorial;
using Mediators;
using LANTAVAN.Server;
using UserInterface.States;
using UserInterface.System;

public class FeedHandler : MonoBehaviour 
{
    public float tweetDuration = 3.5f;
    public List<FeedMessage> currentMessages = new List<FeedMessage>();
    private Queue<FeedMessage> _feedQueue = new Queue<FeedMessage>();
    static FeedHandler _instance = null;
    private Coroutine _tweetTimerCoroutine;

    private float _feedMessageDelay = 30f;

    public bool FeedActive = false;

    private bool _hideNormalToots = true;

    /// <summary>
    /// The non-purchase frequency is checked first and yields an Away toot once that many puzzles
    /// pass without a decor purchase; otherwise, every this many puzzles a Neutral, Upgraded or
    /// Positive toot is chosen.
    /// </summary>
    private int _tootFrequency = 4;
    private int _nonPurchaseTootFrequency = 8;
    /// <summary>
    /// Both counters are written to PlayerPrefs keys of the same name on every change, so they
    /// survive restarts.
    /// </summary>
    private int _puzzlesSincePurchase;
    private int _puzzlesPlayed;
    private bool _decorStatus;
    private bool _positiveStatus;

    private int _sessionToots;

	public TooterFeedPopUp currentFeedObject;
    public GameObject feedPrefab;
	private Transform _popUpPanel;

    // Feed Types
    public enum FeedType
    {
        Positive,
        Neutral,
        Upgraded,
        Away,
        Hint,
        PostVisitGuest,
        PostVisitCeleb,
        Event,
        Unknown,
		Tutorial
    }

    #region Constructors
    /// <summary>
    /// Lazily looks up the scene instance; it never creates one, so it returns null when no
    /// FeedHandler exists.
    /// </summary>
    public static FeedHandler Instance
    {
        get 
        {
            if (_instance != null)
            {
                return _instance;
            }
            else
            {
                _instance = FindObjectOfType(typeof(FeedHandler)) as FeedHandler;

                return _instance;
            }
        }
    }

    /// <summary>
    /// Missing PlayerPrefs keys read as 0, so a fresh install starts with zero counts and both
    /// flags false.
    /// </summary>
    private void Start()
    {
        DontDestroyOnLoad(gameObject);
        InitialiseFeedInformation(DateTime.UtcNow);

        _puzzlesSincePurchase = PlayerPrefs.GetInt("PuzzlesSincePurchase");
        _puzzlesPlayed = PlayerPrefs.GetInt("PuzzlesPlayed");
        _decorStatus = PlayerPrefs.GetInt("DecorStatus") == 1;
        _positiveStatus = PlayerPrefs.GetInt("PositiveStatus") == 1;
    }

    #endregion

    /// <summary>
    /// Initialises the feed information triggering tweets
    /// </summary>
    /// <param name="timeSinceLoad">Time since load.</param>
    public void InitialiseFeedInformation(DateTime timeSinceLoad)
    {
        // Only a time at least four hours before now queues Away messages, between one and three
        // of them, because the integer Range excludes its upper bound of 4.
        if((timeSinceLoad - DateTime.UtcNow).TotalHours <= -4)
        {
            // Add tweets to queue
            AddMessagesToQueue(FeedType.Away, UnityEngine.Random.Range(1, 4));
        }
    }

    public void IteratePuzzlesPlayed()
    {
        _puzzlesSincePurchase++;
        _puzzlesPlayed++;
        PlayerPrefs.SetInt("PuzzlesSincePurchase", _puzzlesSincePurchase);
        PlayerPrefs.SetInt("PuzzlesPlayed", _puzzlesPlayed);
    }

    /// <summary>
    /// A decor purchase raises the Upgraded priority and restarts the purchase counter, so the Away
    /// threshold is counted from the last purchase; a positive event only raises the Positive
    /// priority. Both flags stay set until DetermineFeedMessage picks a message.
    /// </summary>
    public void UpdateTootPriorityInformation(bool decor = false, bool positive = false)
    {
        if(decor)
        {
            _decorStatus = true;
            _puzzlesSincePurchase = 0;
            PlayerPrefs.SetInt("PuzzlesSincePurchase", 0);
            PlayerPrefs.SetInt("DecorStatus", 1);
        }

        if(positive)
        {
            _positiveStatus = true;
            PlayerPrefs.SetInt("PositiveStatus", 1);
        }
    }

	/// <summary>
	/// Determines the type of tweet that is brought through to the application.
	/// </summary>
	/// <returns>The feed message.</returns>
	private FeedMessage DetermineFeedMessage()
	{
		FeedMessage message = null;

        // With the defaults 4 and 8, each puzzle increments both counters; at 4 puzzles the second
        // branch fires and zeroes only _puzzlesPlayed, and at 8 puzzles with no purchase this
        // branch wins, zeroes everything and returns an Away toot. Below both thresholds the
        // method returns null.
        if (_puzzlesSincePurchase >= _nonPurchaseTootFrequency)
        {
            _puzzlesSincePurchase = 0;
            PlayerPrefs.SetInt("PuzzlesSincePurchase", 0);
            _puzzlesPlayed = 0;
            PlayerPrefs.SetInt("PuzzlesPlayed", 0);
            _decorStatus = false;
            PlayerPrefs.SetInt("DecorStatus", 0);
            _positiveStatus = false;
            PlayerPrefs.SetInt("PositiveStatus", 0);
            StopContinuedFeed();

            // The restaurant jiggle happens only when the landing state is current.
            if (StateMachine.State is LandingState)
            {
                (StateMachine.State as LandingState).GetControl<LandingControl>().JiggleRestaurant(true);
            }
            return ReturnMessage(FeedType.Away);
        }
        else if (_puzzlesPlayed >= _tootFrequency)
        {
            _puzzlesPlayed = 0;
            PlayerPrefs.SetInt("PuzzlesPlayed", 0);
            // The persisted flags are cleared before branching, but the in-memory flags are still
            // read below, so decor takes precedence over positive, then neutral.
            PlayerPrefs.SetInt("DecorStatus", 0);
            PlayerPrefs.SetInt("PositiveStatus", 0);
            if (_decorStatus)
            {
                _decorStatus = false;
                _positiveStatus = false;
                StopContinuedFeed();
                return ReturnMessage(FeedType.Upgraded);
            }
            else if (_positiveStatus)
            {
                _decorStatus = false;
                _positiveStatus = false;
                StopContinuedFeed();
                return ReturnMessage(FeedType.Positive);
            }
            else
            {
                _decorStatus = false;
                _positiveStatus = false;
                StopContinuedFeed();
                return ReturnMessage(FeedType.Neutral);
            }
        }

		return message;
	}

	/// <summary>
	/// Picks a random message of the given type from FeedMessageInformation.messages; at least one
	/// such message must exist, since with none the index 0 on an empty list throws.
	/// </summary>
	public FeedMessage ReturnMessage(FeedType type)
	{
		// Create list of message of the type specified
		List<FeedMessage> feedMessages = FeedMessageInformation.messages;
		List<FeedMessage> returnMessages = new List<FeedMessage>();

		for(int i = 0; i < feedMessages.Count; i++)
		{
			if(feedMessages[i].type == type)
			{
				returnMessages.Add(feedMessages[i]);
			}
		}

		FeedMessage message = returnMessages[UnityEngine.Random.Range(0, returnMessages.Count)];

		return message;
	} 

    public void AddMoneySpendTweets()
    {
        // Random.Range(1, 1) returns 1, so exactly one Upgraded message is queued.
        AddMessagesToQueue(FeedType.Upgraded, UnityEngine.Random.Range(1, 1));
    }
		
    /// <summary>
    /// Adds the messages to queue to be displayed post puzzle completion
    /// </summary>
    public void AddMessagesToQueue(FeedType type, int amount)
    {
        // Each message is drawn independently, so the same message can be queued more than once.
        for (int i = 0; i < amount; i++)
        {
            _feedQueue.Enqueue(ReturnMessage(type));
        }
    }

    /// <summary>
    /// Fetches the next message to be displayed
    /// </summary>
	public FeedMessage FetchFeedMessage(bool forceCeleb = false, int id = -1)
	{
		// A due celebrity toot takes precedence; the puzzle counters are only examined, and
		// possibly reset, when none is returned.
		FeedMessage celebrityMessage = ProcessCelebrityTootRequest(id);

		if (celebrityMessage != null)
		{
			return celebrityMessage;
		}
	
		return DetermineFeedMessage();
	}

    public void TriggerContinuedFeed()
    {
        // The feed stays off until the tutorial checkpoint "celeb" has been cleared.
        if (!TutorialMediator.CheckPointsCleared.Contains("celeb"))
        {
            return;
        }

        // The handle is cleared only by StopContinuedFeed, not when QueueFeed finishes, so after
        // one run further calls return here until the feed is stopped.
        if (_tweetTimerCoroutine != null)
        {
            return;
        }

        FeedActive = true;
        // Start Coroutine for the tweet loop
        _tweetTimerCoroutine = StartCoroutine(QueueFeed());
    }

    public void StopContinuedFeed()
    {
        if (_tweetTimerCoroutine == null)
        {
            return;
        }

        StopCoroutine(_tweetTimerCoroutine);
        FeedActive = false;
        _tweetTimerCoroutine = null;
        
        ClearFeedMessage();
    }

	public void AddPurchaseToot()
	{
		// Grab an upgraded tweet
		FeedMessage toot = ReturnMessage(FeedType.Upgraded);

		// Add to queue but dont confuse existing queue
		TriggerFeedMessage(-1, false, toot);
	}

	/// <summary>
	/// Triggers the feed message to be displayed via a instantiated prefab.
	/// </summary>
	/// <param name="message">Message.</param>
	public void TriggerFeedMessage(int id = -1, bool getCelebToot = false, FeedMessage message = null)
	{
        // Only one popup exists at a time; a request made while one is showing is dropped, not
        // queued.
        if(currentFeedObject != null) { return; }

        GameObject feedObject = Instantiate(feedPrefab);

		if(_popUpPanel == null)
        {
			// The "Tooter" object must be in the scene on first use, otherwise reading transform
			// from the null Find result throws.
			_popUpPanel  = GameObject.Find("Tooter").transform;
		}

		feedObject.transform.SetParent(_popUpPanel, false);
        TooterFeedPopUp tooterFeed = feedObject.GetComponent<TooterFeedPopUp>();

		// Precedence: an explicit message first; with id -1 a celebrity request, then a queued
		// message, then a counter-based message; with a concrete id either the celebrity path,
		// which also marks the toot seen, or a direct lookup that does not.
		if (message != null) {
			// Triggered by store
			tooterFeed.TriggerFeedMessage (message, this);
		} else if (id == -1) {
			if (getCelebToot && id == -1) {
				tooterFeed.TriggerFeedMessage (FetchFeedMessage (true), this);
			} else if (getCelebToot && id != -1) {
				tooterFeed.TriggerFeedMessage (FetchFeedMessage (true, id), this);
			}
			else if (_feedQueue.Count != 0) {
				tooterFeed.TriggerFeedMessage (_feedQueue.Dequeue (), this);
			} else {
				// FetchFeedMessage returns null when no celebrity toot is due and no counter
				// threshold is met, and the popup then receives that null.
				tooterFeed.TriggerFeedMessage (FetchFeedMessage (), this);
			}
		} else {
			if (getCelebToot && id != -1) {
				tooterFeed.TriggerFeedMessage (FetchFeedMessage (true, id), this);
			} else {
				tooterFeed.TriggerFeedMessage (FeedMessageInformation.GetToot (id), this);
			}
		}
        currentFeedObject = tooterFeed;
	}

	public void ClearFeedMessage()
	{
        if (currentFeedObject != null)
        {
            currentFeedObject.DestroyMessage();
        }
	}

	/// <summary>
	/// Shuffles in place and returns the same list: position i swaps with a random r in [i, n-1]
	/// because NextDouble stays below 1; for n = 3 and i = 0, r is 0, 1 or 2, and the last step
	/// always swaps an element with itself.
	/// </summary>
	public static List<FeedMessage> ShuffleList(List<FeedMessage> aList) {
		System.Random rng = new System.Random();
		int n = aList.Count;
		for (int i = 0; i < n; i++) {
			int r = i + (int)(rng.NextDouble() * (n - i));
			FeedMessage t = aList[r];
			aList[r] = aList[i];
			aList[i] = t;
		}
		return aList;
	}

    /// <summary>
    /// Queues the triggering of the pending tweet in the queue
    /// </summary>
    IEnumerator QueueFeed()
    {
        // The continued feed shows a single message one second after it starts; it does not loop.
        yield return new WaitForSeconds(1f);
        TriggerFeedMessage();
    }

    /// <summary>
    /// Adds the celebrity vist tweets to the queue.
    /// </summary>
	public void AddCelebrityVisitTweets(Celebrity celebrity)
	{
	}
		
	/// <summary>
	/// Determines whether the celebrity tweet has been seen
	/// </summary>
	/// <returns><c>true</c>, if the tweet was seen, <c>false</c> otherwise.</returns>
	/// <param name="tweetId">Tweet identifier.</param>
	private bool CelebrityTweetSeen(int tweetId)
	{
		// A linear scan of the ids recorded as shown, so its cost grows with the number of toots
		// seen.
		for(int i = 0; i < GameStateAssistant.TootsShown.Count; i++)
		{
			if(tweetId == GameStateAssistant.TootsShown[i])
			{
				return true;
			}
		}
		return false;
	}

	public void FireSpecifiedToot(int tootId)
	{
	}
		
    /// <summary>
    /// Decides and fetches the celebrity tweets if required
    /// </summary>
    private FeedMessage ProcessCelebrityTootRequest(int tootId = -1)
    {
		// With no id, a celebrity toot is returned only when completed levels reach the next
		// target: the revised target when the seen count equals DetermineCelebrityAppearance's
		// result, otherwise tootProgressionTargets indexed by the seen count.
		if(tootId == -1)
		{
			Celebrity celebrity = SelectEligibleCelebrity();

			if(celebrity != null)
			{
				int tootsToDate = CelebrityHandler.DetermineCelebrityAppearance(celebrity);
				int tootsSeen = GetTootsSeen(celebrity);

				if(tootsToDate == tootsSeen) {
					if (Mediators.ProgressionMediator.GetCompletedLevels() >= CalculateRevisedTootTarget(celebrity, tootsSeen))
					{
						return FetchUnseenTweet(celebrity);
					}
				}
				else {
					if(Mediators.ProgressionMediator.GetCompletedLevels() >= celebrity.tootProgressionTargets[tootsSeen])
					{
						return FetchUnseenTweet(celebrity);
					}	
				}
			}
			return null;
		}
		else
		{
			// An explicit id is always returned, and it is recorded as shown the first time.
			if (!CelebrityTweetSeen(tootId))
			{
				Debug.Log ("Going to Add the Celebrity seen to data here");
				GameStateAssistant.AddTootShown(tootId);
			}
			return FeedMessageInformation.GetToot(tootId);
		}
    }

    /// <summary>
    /// Selects the celebrity with unseen toots and the lowest progression target
    /// </summary>
    /// <returns>The eligible celebrity.</returns>
    private Celebrity SelectEligibleCelebrity()
    {
        Celebrity selectedCeleb = null;

		List<Celebrity> unSeenCelebs = new List<Celebrity>();

		// A celebrity is added once for each unseen toot, so it can appear several times; this
		// does not change the minimum picked below.
		for (int i = 0; i < CelebrityStandin.celebrities.Count; i++) {
			for (int j = 0; j < CelebrityStandin.celebrities[i].requirements.Count; j++) {
				if (!CelebrityTweetSeen(CelebrityStandin.celebrities[i].requirements[j].tootId)) {
					unSeenCelebs.Add (CelebrityStandin.celebrities[i]);
				}
			}
		}


		// Pick the Celeb with the lowest target.
		for (int i = 0; i < unSeenCelebs.Count; i++) {
			if (selectedCeleb == null) {
				selectedCeleb = unSeenCelebs [i];
			} else if (selectedCeleb.tootProgressionTargets [0] > unSeenCelebs [i].tootProgressionTargets [0]) {
				selectedCeleb = unSeenCelebs [i];
			}
				
		}

        return selectedCeleb;
    }

	/// <summary>
	/// Gets the seen toots for the provided celeb
	/// </summary>
	/// <returns>The toots seen.</returns>
	/// <param name="celebrity">Celebrity.</param>
	private int GetTootsSeen(Celebrity celebrity)
	{
		int tootsSeen = 0;

		if(celebrity != null)
		{
			// A null celebrity counts as 0 seen toots.
			for (int i = 0; i < celebrity.requirements.Count; i++)
			{
				if(CelebrityTweetSeen(celebrity.requirements[i].tootId))
				{
					tootsSeen++;
				}
			}
		}

		return tootsSeen;
	}

    /// <summary>
    /// Fetches one of the unseen tweets
    /// </summary>
    /// <returns>The unseen tweet.</returns>
    private FeedMessage FetchUnseenTweet(Celebrity celebrity)
    {
        List<FeedMessage> unseenMessages = new List<FeedMessage>();

        for(int i = 0; i < celebrity.requirements.Count; i++)
        {
            // Check which toots are unseen
            if(!CelebrityTweetSeen(celebrity.requirements[i].tootId))
            {
                // Grab the tootInformation
                FeedMessage toot = FeedMessageInformation.GetToot(celebrity.requirements[i].tootId);

                // Ids with no toot information are skipped, so a celebrity whose remaining toots
                // all lack data yields null; a toot that is returned is recorded as shown below
                // and cannot be picked again here.
                if(toot != null)
                {
                    unseenMessages.Add(toot);
                }
            }
        }

        // Check to see if we need to present a tweet
        if(unseenMessages.Count > 0)
        {
            // Grab the tweet ready for presentation
            FeedMessage tweet = unseenMessages[UnityEngine.Random.Range(0, unseenMessages.Count)];

            // Double check tweet ownership
            Celebrity owner = FeedMessageInformation.DetermineTweetOwnership(tweet.id);

            // Update the server values for a seen celebrity
            GameStateAssistant.AddTootShown(tweet.id);

            // Update the consumer tweaked products
            CelebrityHandler.UpdateCelebSeenProducts();

            return tweet;
           
        }

        return null;
    }

	private int CalculateRevisedTootTarget(Celebrity celebrity, int seenToots)
	{
		// Starts at the first target and moves halfway toward each next target once per seen toot;
		// the difference is already an int, so the step is that difference divided by 2 and
		// truncated. Targets 10, 20, 30 with two seen give 10 + 5 = 15, then 15 + 15 / 2 = 22. The
		// list needs more than seenToots entries.
		int revisedTarget = celebrity.tootProgressionTargets[0];

		for (int i = 0; i < seenToots; i++)
		{
			// Calulate a target surrounding the seen targets
			int step = Mathf.CeilToInt(celebrity.tootProgressionTargets[i + 1] - revisedTarget)/2;
			revisedTarget += step;
		}

		return revisedTarget;
	}

	public void SetFreezeOnCurrent(bool freeze = false)
	{
		// Without a current popup this does nothing.
		if(currentFeedObject != null)
		{
			currentFeedObject.SetFreeze(freeze);
		}
	}
}
