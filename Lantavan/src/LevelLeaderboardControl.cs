/*
 * Shows friends' scores for one level and animates the player climbing the ranking. BeginPopup
 * fetches friends ordered by score and shows the current deal. SpawnPanels builds the rows,
 * inserting the player a random 15 to 24 places below their real rank. The climb animation starts
 * from whichever comes later: the fetch returning or BeginPostAnimation. The two flags
 * _fetchedFriends and _animateOnFetchReturn coordinate this. LerpPanelToPos then swaps the
 * player's row upward one place at a time, with the scroll view following. Close unsubscribes from
 * the deal purchase event subscribed in BeginPopup.
 */
using System.Collections;
using System.Collections.Generic;
using SocialModule;
using UnityEngine;
using UnityEngine.UI;

public class LevelLeaderboardControl : AnimatedPopupControl
{
    /// <summary>
    /// Bounds for Random.Range with ints, whose maximum is exclusive, so the player starts 15 to 24
    /// places below their real rank.
    /// </summary>
    public const int minLevelAboveTarget = 15;
    public const int maxLevelAboveTarget = 25;

    public GameObject panelTemp;
    public RectTransform contentParent;
    public RectTransform dealParent;
    public ScrollRect scroller;
    public AnimationCurve scaleCurve, speedCurve;

	public GameObject loadingSpinner;

    /// <summary>
    /// Rows in spawn order. Once spawned, the player's row sits at index _startPos, and the indexes
    /// used by the swap animation rely on this.
    /// </summary>
    private List<RectTransform> _panels = new List<RectTransform>();
    private List<PersonPanel> _people = new List<PersonPanel>();
    /// <summary>
    /// Original y slot of each row, filled when the animation begins and used as swap destinations
    /// after the layout group is switched off.
    /// </summary>
    private List<float> _panelPositions = new List<float>();
    private float _windowHeight, _contentSize, _panelHeight;
    private int _targetPos, _startPos;
    private bool _animateOnFetchReturn;
    private bool _fetchedFriends;

    public override void BeginPopup()
    {
        base.BeginPopup();

        var popup = GetPopup<LevelLeaderboardPopup>();
        var level = popup.level;

		loadingSpinner.SetActive(true);

        FriendMediator.RetrieveFriendsOrderedByScore(level, (result, fetchedFriends) =>
        {
            // Guards against the popup having been destroyed before the asynchronous fetch
            // returns.
            if (this == null || contentParent == null || loadingSpinner == null)
                return;

			loadingSpinner.SetActive(false);

            if (!result.Succeeded || fetchedFriends == null)
                return;

            SpawnPanels(level, new List<SocialPlayer>(fetchedFriends));
        });

        SpawnDeal();
        // Refreshes the deal icon after a purchase; the handler is removed in Close.
        DealConfirmationControl.OnDealPurchased += OnDealPurchased;
    }

    void SpawnPanels(int level, List<SocialPlayer> friends)
    {
        // get the level target to start animation from user's actual position
        int target = Mediators.ProgressionMediator.GetLevelScore(level);
        int offset = Random.Range(minLevelAboveTarget, maxLevelAboveTarget);

        bool foundPlayer = false;

        SocialPlayer user = FriendMediator.UserAsSocialPlayer();

        int userPosOffset = 0;
        int i = 0;
        // The player's row is spawned just before friend _startPos, so that friend and every later
        // one show a place one higher through userPosOffset.
        for (; i < friends.Count; i++)
        {
            // no more true scores
            if (friends[i].Data.Scores.Count <= level || friends[i].Data.Scores[level] == 0)
            {
                break;
            }

            // Example: scores 900, 800, 700, 600 with a target of 750 give _targetPos 2 and, with
            // an offset of 15, _startPos 17.
            if (!foundPlayer && friends[i].Data.Scores[level] < target)
            {
                _targetPos = i;
                _startPos = i + offset;
                foundPlayer = true;
            }

            // spawn player at first free spot after offset
            if (foundPlayer && i == _startPos)
            {
                SpawnPanel(user, i, level, true);
                userPosOffset++;
            }

            // spawn friend
            int realPosition = i + userPosOffset;
            SpawnPanel(friends[i], realPosition, level);
        }

        // reached end of leaderboard without finding the player e.g. they're at bottom
        if (!foundPlayer)
        {
            // No friend scored below the target, so the player goes last and there is no climb
            // because start and target are equal.
            _startPos = i;
            _targetPos = _startPos;
            SpawnPanel(user, _startPos, level, true);
        }
        // player's start place is at or past the end of the list, e.g. 100% on first friend appearing
        else if (_startPos >= i)
        {
            // Continuing the example, only 4 scored friends exist, so _startPos is cut from 17 to
            // 4 and the player is appended at the end, climbing from 4 to 2.
            _startPos = i;
            SpawnPanel(user, _startPos, level, true);
        }

        // Manual scrolling stays off until the climb animation finishes and turns it back on.
        scroller.vertical = false;
        StartCoroutine(CenterPanel());

        if (_animateOnFetchReturn)
        {
            StartAnimation();
        }
        _fetchedFriends = true;
    }

    void SpawnDeal()
    {
        // Removes the earlier deal icon, if any. Only the first child is destroyed, and the deal
        // icon is spawned as that child.
        if (dealParent.childCount > 0)
        {
            Destroy(dealParent.GetChild(0).gameObject);
        }

        var deal = Purchasing.ProductList.GetCurrentDeal();
        // With no current deal or no icon object, the old icon is still removed and nothing
        // replaces it.
        if(deal == null)
        {
            return;
        }

        var dealObj = deal.GetIconObj();
        if (dealObj == null)
        {
            return;
        }

        var spawn = Instantiate(dealObj);
        var spawnRT = spawn.transform as RectTransform;

        spawnRT.SetParent(dealParent, false);

        spawn.GetComponent<DealPanel>().Init(deal);
    }

    void OnDealPurchased()
    {
        SpawnDeal();
    }

    public override void Close()
    {
        DealConfirmationControl.OnDealPurchased -= OnDealPurchased;
        base.Close();
    }

    IEnumerator CenterPanel()
    {
        // Waits until the end of the frame so the layout has sized the content before any heights
        // are read.
        yield return new WaitForEndOfFrame();

        var scrollRT = scroller.GetComponent<RectTransform>();

        _windowHeight = scrollRT.sizeDelta.y;
        _contentSize = contentParent.sizeDelta.y;

        // The average row height, which NormalisedPos treats as the height of every row.
        _panelHeight = _contentSize / _panels.Count;

        scroller.normalizedPosition = new Vector2(0, NormalisedPos(_startPos));
    }

    public void SpawnPanel(SocialPlayer friend, int position, int level, bool isUser = false)
    {
        // Each missing dependency is logged with its name and the row is skipped instead of
        // throwing.
        if (IsObjNull(friend, "friend")) return;
        if (IsObjNull(friend.User, "friend.User")) return;
        if (IsObjNull(friend.Data, "friend.Data")) return;
        if (IsObjNull(friend.Data.Scores, "friend.Data.Scores")) return;
        if (IsObjNull(panelTemp, "panelTemp")) return;
        if (IsObjNull(contentParent, "contentParent")) return;

        var spawn = Instantiate(panelTemp);
        if (IsObjNull(spawn, "spawn")) return;

        if (IsObjNull(_panels, "_panels")) return;
        _panels.Add(spawn.transform as RectTransform);
        var person = spawn.GetComponent<PersonPanel>();
        if (IsObjNull(person, "person")) return;

        if (IsObjNull(_people, "_people")) return;
        _people.Add(person);

        // The player's own row shows the localized "selfName" text; friends show only their first
        // name.
        var name = isUser ? LANTAVAN.Localization.LocalizationMediator.Localize("selfName") : GetFirstName(friend.User.Name);
        // position is 0-based; PersonPanel shows medals or position + 1.
        person.Init(name, friend.User.Id, friend.Data.Scores[level].ToString(), position);

        spawn.transform.SetParent(contentParent, false);
    }

    private bool IsObjNull(object thing, string objectName)
    {
        if (thing == null)
        {
            Debug.LogError(string.Format("LevelLeaderboard - SpawnPanel - {0} is null", objectName));
            return true;
        }
        return false;
    }

    string GetFirstName(string name)
    {
        // Split always returns at least one element, so "Ann Lee" gives "Ann" and a name with no
        // spaces comes back whole.
        if (string.IsNullOrEmpty(name))
        {
            return string.Empty;
        }

        var splitName = name.Split(' ');
        return splitName.Length > 0 ? splitName[0] : string.Empty;
    }

    // Only start anim once we've fetched
    public override void BeginPostAnimation()
    {
        if (_fetchedFriends)
        {
            StartAnimation();
        }
        else
        {
            _animateOnFetchReturn = true;
        }

        base.BeginPostAnimation();
    }

    void StartAnimation()
    {
        StartCoroutine(LerpPanelToPos(_startPos, _targetPos));
    }

    /// <summary>
    /// Converts a row index to a ScrollRect vertical position, where 1 is the top, placing the row
    /// about 35% down the viewport. Example: row height 100, window 1000, content 3000, row 10:
    /// (1000 - 350) / 2000 = 0.325, which returns 0.675. Results are clamped to 0 through 1.
    /// </summary>
    float NormalisedPos(int panel)
    {
        float pos = _panelHeight * panel;
        pos -= _windowHeight * 0.35f;
        return 1f - Mathf.Clamp(pos / (_contentSize - _windowHeight), 0, 1);
    }

    IEnumerator LerpPanelToPos(int startPos, int targetPos)
    {
        yield return null;// wait by one frame because this starts in the same frame as FetchFriends otherwise

        // The layout group and size fitter are switched off so they don't overwrite the
        // anchoredPosition values that LerpPanels sets.
        var layout = contentParent.GetComponent<VerticalLayoutGroup>();
        var fitter = contentParent.GetComponent<ContentSizeFitter>();
        if (layout)
        {
            layout.enabled = false;
        }

        if (fitter)
        {
            fitter.enabled = false;
        }

        if (_panels == null)
            yield break;

        for (int i = 0; i < _panels.Count; i++)
        {
            _panelPositions.Add(_panels[i].anchoredPosition.y);
        }
        
        yield return new WaitForSeconds(0.5f);

        int panelPos = startPos;
        // Each step moves the player up one place. Duration grows from 0.1 to 1.2 seconds as
        // speedCurve maps progress, which starts at 0 on the first step and stays below 1.
        float steps = startPos - targetPos;

        while (panelPos > targetPos)
        {
            AudioController.Instance.PlaySound("UpLeaderboard", 1f);
            float progression = (startPos - panelPos) / steps;
            progression = Mathf.Clamp01(speedCurve.Evaluate(progression));
            float duration = Mathf.Lerp(0.1f, 1.2f, progression);

            // The player's row, _panels[startPos], moves into slot panelPos - 1, and the friend
            // who held that slot moves down into panelPos; yielding the nested coroutine waits for
            // the swap to finish.
            yield return StartCoroutine(LerpPanels(startPos, panelPos - 1, panelPos - 1, panelPos, duration));
            panelPos--;

            //sounds 
            if ((panelPos == 2) && (targetPos == 2))
            {
                AudioController.Instance.PlaySound("UpLeaderboard_Top_03", 1f);
                continue;
            }
            if ((panelPos == 1) && (targetPos == 1))
            {
                AudioController.Instance.PlaySound("UpLeaderboard_Top_02", 1f);
                continue;
            }
            if ((panelPos == 0) && (targetPos == 0))
            {
                AudioController.Instance.PlaySound("UpLeaderboard_Top_01", 1f);
                continue;
            }
        }

        // Manual scrolling comes back only after the climb ends, or right away when start equals
        // target.
        scroller.vertical = true;
    }

    /// <summary>
    /// Moves two rows between the recorded y slots over the duration, updates their place displays,
    /// and scrolls from the second slot's position to the first's so the view follows the climbing
    /// row. Only panel2 is scaled by scaleCurve.
    /// </summary>
    IEnumerator LerpPanels(int panel1Index, int pos1Index, int panel2Index, int pos2Index, float duration)
    {
        RectTransform panel1 = _panels[panel1Index];
        RectTransform panel2 = _panels[panel2Index];

        PersonPanel person1 = _people[panel1Index];
        PersonPanel person2 = _people[panel2Index];

        float startTime = Time.time;

        float p1StartY = panel1.anchoredPosition.y;
        float p2StartY = panel2.anchoredPosition.y;
        float p1EndY = _panelPositions[pos1Index];
        float p2EndY = _panelPositions[pos2Index];

        var t = 0f;

        person1.SetPlaceAnimated(pos1Index, duration);
        person2.SetPlaceAnimated(pos2Index, duration);

        float normScroll1 = NormalisedPos(pos1Index);
        float normScroll2 = NormalisedPos(pos2Index);

        while (t < 1f)
        {
            // t is clamped before the loop test, so the last frame applies exactly t = 1 and the
            // rows finish at their end slots.
            t = (Time.time - startTime)/duration;
            t = Mathf.Clamp01(t);

            var p1Pos = panel1.anchoredPosition;
            p1Pos.y = Mathf.Lerp(p1StartY, p1EndY, t);
            panel1.anchoredPosition = p1Pos;
            
            scroller.normalizedPosition = new Vector2(0, Mathf.Lerp(normScroll2, normScroll1, t));
         
            var p2Pos = panel2.anchoredPosition;
            p2Pos.y = Mathf.Lerp(p2StartY, p2EndY, t);
            panel2.anchoredPosition = p2Pos;

            panel2.localScale = Vector3.one * scaleCurve.Evaluate(t);

            yield return null;
        }
    }
}
