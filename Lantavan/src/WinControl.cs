using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using LANTAVAN.Localization;
using LANTAVAN.AssetLibrary;
using Ads;
using UserInterface.States;
using Mediators.Tutorial;
using Purchasing;
using LitJson;
/// <summary>
/// The popup that appears when a level is won.
/// </summary>
public class WinControl : AnimatedPopupControl
{
	/// <summary>
	/// The display control for the number of stars being awarded.
	/// </summary>
	[SerializeField]
	private StarControl _starControl;
	/// <summary>
	/// The text component that displays the score being awarded.
	/// </summary>
	[SerializeField]
	private Text _scoreText;
	/// <summary>
	/// The text component that displays the starting bonus being awarded.
	/// </summary>
	[SerializeField]
	private Text _rewardText;
	/// <summary>
	/// The text component that displays the restaurant reward being awarded.
	/// </summary>
	[SerializeField]
	private Text _patronBonusText;
	/// <summary>
	/// The text component that displays the total reward being awarded.
	/// </summary>
	[SerializeField]
	private Text _totalText;
	/// <summary>
	/// The Animator object for the score amount.
	/// </summary>
	[SerializeField]
	private Animator _scoreAnim;
	/// <summary>
	/// The Animator object for the reward amount.
	/// </summary>
	[SerializeField]
	private Animator _rewardAnim;
	/// <summary>
	/// The Animator object for the restaurant reward amount.
	/// </summary>
	[SerializeField]
	private Animator _patronBonusAnim;
	/// <summary>
	/// The Animator object for the total amount.
	/// </summary>
	[SerializeField]
	private Animator _totalAnim;
	/// <summary>
	/// The text component that displays the restaurant's level.
	/// </summary>
	[SerializeField]
	private Text _restaurantLevelText;
	/// <summary>
	/// The group GameObject containing the patron frame and the restaurant level.
	/// </summary>
	[SerializeField]
	private GameObject _patronGroup;
	/// <summary>
	/// The RecTransform of the source point for coin particles.
	/// </summary>
	[SerializeField]
	private RectTransform _coinParticlePoint;
	/// <summary>
	/// The button that, when pressed, attempts to restart the level.
	/// </summary>
	[SerializeField]
	private Button _retryButton;
	/// <summary>
	/// The button that, when pressed, continues to the landing state.
	/// </summary>
	[SerializeField]
	private Button _continueButton;
	/// <summary>
	/// The GameObject container for quest-specific popup elements.
	/// </summary>
	[SerializeField]
	private GameObject _questFlair;
	/// <summary>
	/// The GameObject container for hard level-specific popup elements.
	/// </summary>
	[SerializeField]
	private GameObject _hardLevelFlair;
	[SerializeField]
	private GameObject _hardLevelTitleBacking;
	[SerializeField]
	private Text[] _dynamicColouredTxt;
	[SerializeField]
	private GameObject _questTitleFlair;
	[SerializeField]
	private SpawnSocialPanel _socialSpawner;
	[SerializeField]
	private GameObject _adOfferPanel;

	private readonly Color _txtColourNormal = new Color(0.42f, 0.32f, 0.06f, 1);
	private readonly Color _txtColourHardLevel = new Color(1f, 0.82f, 0.42f, 1);

	/// <summary>
	/// The score increment for the current level.
	/// </summary>
	private int _score;
	/// <summary>
	/// The starting bonus reward for the current level.
	/// </summary>
	private int _reward;
	/// <summary>
	/// The restaurant reward for the current level.
	/// </summary>
	private int _restaurant;
	/// <summary>
	/// The reward for having a celebrity for the current level.
	/// </summary>
	private int _celebrity;
	/// <summary>
	/// The total bonus payout for the current level.
	/// </summary>
	private int _total;
	/// <summary>
	/// The type of the current level.
	/// </summary>
	private LevelType _type;
	/// <summary>
	/// True if the buttons should be locked for special tutorial levels, false otherwise.
	/// </summary>
	private bool _lockButtonsForTute;
	/// <summary>
	/// True if the current accumulation should be accelerated.
	/// </summary>
	private bool _forceAccelerate;
	/// <summary>
	/// True if the popup is in the process of closing.
	/// </summary>
	private bool _forceClose;
	/// <summary>
	/// True if the popup has finished its tabulation animation., false otherwise.
	/// </summary>
	private bool _endAnimFinished;
	/// <summary>
	/// Action callback to call when the win control is closed.
	/// </summary>
	private System.Action _onClose;
	/// <summary>
	/// The default pitch for the coin sound effect.
	/// </summary>
	private float _coinPitch = 1;
	/// <summary>
	/// The header GameObject for the celebrity portions of the popup.
	/// </summary>
	[SerializeField]
	private GameObject _celebHead;
	/// <summary>
	/// The header images showing the visiting celebrity.
	/// </summary>
	[SerializeField]
	private Image[] _celebHeadImages;
	[SerializeField]
	private Animator _celebBonusAnimator;
	/// <summary>
	/// The pane GameObject that contains the celebrity reward's graphical elements.
	/// </summary>
	[SerializeField]
	private GameObject _celebBonusPane;
	[SerializeField]
	private Text _celebBonusPercentage;
	[SerializeField]
	private Text _celebBonusAmount;
	[SerializeField]
	private Transform _celebBonusSourceLocation;

	static int _winsSinceLastOffer = 0;
	static int _consecutiveOffers;

	public static event System.Action<LevelType> OnPanelSet;
	public delegate void WinAction();
	public static event WinAction OnWin;

	/// <summary>
	/// Begins the popup animation.
	/// </summary>
	public override void BeginPopup()
	{
		base.BeginPopup();

		// Read before the popup check, so the tutorial lock is known even if no WinPopup is found.
		_lockButtonsForTute = TutorialMediator.CheckForStep(GamePosition.WinPopup);

		WinPopup pop = GetPopup<WinPopup>();
		// Without a WinPopup nothing is awarded and Award never starts, so the buttons are never
		// re-enabled from here.
		if (pop == null)
		{
			return;
		}

		/// Get the star data.
		int starAmount = pop.StarAmount;
		int prevAmount = pop.PreviousStarAmount;
		bool firstVisit = prevAmount == 0;

		/// Award stars.
		float portion = (firstVisit) ? 1f : (starAmount - prevAmount) * .25f;
		// A first clear pays the full prize; a replay pays a quarter per newly earned star,
		// floored at a tenth so a replay with no new stars (or fewer) still pays. Example: 1 star
		// before and 3 now gives 0.5; 3 before and 3 now gives 0.1.
		if (starAmount - prevAmount == 0 || portion < .1f)
		{
			portion = .1f;
		}

		AchievementTriggers.UnlockRisingStar(starAmount);
		if (starAmount == 3)
		{
			FeedHandler.Instance.UpdateTootPriorityInformation(false, true);
		}

		FeedHandler.Instance.IteratePuzzlesPlayed();

		/// Award score.
		_score = pop.ScoreAmount;

		/// Award starting bonus.
		int level = MatchMediator.CurrentLevelIndex;
		// Example: a prize of 200 with a portion of 0.5 rounds to 100.
		_reward = Mathf.RoundToInt(PrizeAlgorithm.Evaluate(level, starAmount) * portion);

		/// Award restaurant bonus, if it exists.
		if (!PatronQueue.ShouldHidePatronFrame() && firstVisit)
		{
			_restaurant = PatronQueue.RewardBonus;
		}
		if (CelebrityHandler.VisitingCelebrity != null)
		{
			CelebrityHandler.IterateCelebritySeenCount();
			SetCelebImages();
			_celebHead.SetActive(true);
			float percent = CelebrityHandler.VisitingCelebrity.chosenCelebrity.reward;
			int subtotal = _reward + _restaurant;
			// The bonus is only the increase from scaling the subtotal by one plus the reward
			// fraction, rounded once. Example: a subtotal of 150 with a reward of 0.2 gives 180 -
			// 150 = 30.
			_celebrity = Mathf.RoundToInt(subtotal * (1f + percent)) - subtotal;
		}

		/// Tally total.
		_total = _reward + _restaurant;

		// Here _total covers the reward and restaurant amounts only; the celebrity bonus is
		// credited separately in CelebrityReward.
		AnalyticsMediator.FireReceivedCurrency(Purchasing.Currency.Standard.ToString(), _total, string.Empty, "LevelReward");

		// This is the negation of the restaurant bonus condition, so the patron group shows
		// exactly when a restaurant bonus was taken.
		if (PatronQueue.ShouldHidePatronFrame() || !firstVisit)
		{
			_patronGroup.SetActive(false);
		}
		else
		{
			_restaurantLevelText.text = string.Format(LocalizationMediator.Localize("startLevelLevel"), PatronQueue.Level);
		}

		SetAppearance();

		StartCoroutine(Award());

		// This call also updates the static offer counters, so it must run once per win.
		if (ShouldShowAdOffer(MatchMediator.CurrentProfile.isHardLevel || MatchMediator.IsQuestLevel(), starAmount, level))
		{
			_adOfferPanel.SetActive(true);
			AnalyticsMediator.FireEvent("Ads:Shown");
		}

		UserInterface.Overlays.CurrencyBar.Instance.Show();

		var socialPanel = _socialSpawner.SpawnPanel();
		if (socialPanel != null)
			socialPanel.Setup(level);

		/// Check whether interactions should be locked.
		if(_lockButtonsForTute)
		{
			// Award re-enables both buttons when its tally ends.
			_retryButton.interactable = false;
			_continueButton.interactable = false;
		}
		if(OnWin != null)
			OnWin();
	}

	/// <summary>
	/// Offers a rewarded video only when one is available and from level 4 on. Three stars or a
	/// forced level always qualify; two stars need at least two wins without an offer, and one star
	/// needs four. Showing resets the win count, and not showing resets the consecutive count.
	/// </summary>
	private bool ShouldShowAdOffer(bool forceShow, int stars, int level)
	{
		// Returns before the counters change, so wins with no ad available don't count toward the
		// next offer.
		if (!AdVendor.IncentivisedAvailable())
			return false;

		bool show = false;
		if (level < 4)
			show = false;
		else if (stars == 3 || forceShow)
			show = true;
		else if (stars == 2 && _winsSinceLastOffer >= 2)
			show = true;
		else if (stars == 1 && _winsSinceLastOffer >= 4)
			show = true;
			
		if (show)
		{
			_consecutiveOffers++;
			_winsSinceLastOffer = 0;
		}
		else
		{
			_consecutiveOffers = 0;
			_winsSinceLastOffer++;
		}
		return show;
	}
	public void ShowAd()
	{
		// The offer is hidden and the tally sped to its end before the ad plays; the overlay stays
		// up until the ad reports a result.
		_adOfferPanel.SetActive(false);
		_socialSpawner.Reposition();
		_forceAccelerate = true;
		AsyncOverlay.Show();
		AnalyticsMediator.FireEvent("Ads:Clicked");

		Ads.AdVendor.ShowIncentivised((state) => {
			AnalyticsMediator.FireEvent("Ads:" + state);

			if (state == AdState.IncentiviedComplete)
			{
				// The rewarded popup receives the level payout, which excludes any celebrity
				// bonus.
				UserInterface.System.PopupMachine.Spawn(new AdRewardPopup(_total));
				AsyncOverlay.Show(false);
			}
			else if (state == AdState.IncentivisedIncomplete || state == AdState.Failed)
			{
				UserInterface.System.PopupMachine.Spawn(new GenericPopup(
				"purchaseFailTitle",
				string.Format(LocalizationMediator.Localize("purchaseFailBody"), state.ToString())
				).AddButton("purchaseResultButton", ButtonStyle.Confirm));
				AsyncOverlay.Show(false);
			}
		});
	}

	/// <summary>
	/// Begins the use of the popup after its entrance animation.
	/// </summary>
	public override void BeginPostAnimation()
	{
		base.BeginPostAnimation();
		
		WinPopup pop = GetPopup<WinPopup>();
		if (pop == null) {
			return;
		}
		
		/// Get the star data.
		int starAmount = pop.StarAmount;
		
		/// Show stars.
		_starControl.ShowStars(starAmount);
	
	}
	/// <summary>
	/// Begins safely closing the popup, executing the onClose callback before the popup closes.
	/// </summary>
	/// <param name="onClose">The action to call when the popup is being closed.</param>
	private void SafeClose(System.Action onClose)
	{
		//Just in case the award anim hasn't finished due to an early exit.
		UserInterface.Global.StandardCurrencyDisplay.WrapUpIfUnfinished();
		
		// If the tally is still running, the callback is stored and Award calls back here when
		// done, so coins are credited before the popup closes.
		if (_endAnimFinished) {
			
			if (onClose != null) {
				onClose();
			}
			
			Close();
		}
		else {
			_forceAccelerate = true;
			_forceClose = true;
			_onClose = onClose;
		}
	}
	/// <summary>
	/// Animates the tabulation of the scores.
	/// </summary>
	private IEnumerator Award()
	{
		yield return new WaitForSeconds(.8f);
		
		// The score uses a localized format and no coin sound, since it is not currency.
		yield return StartCoroutine(SetValue(_scoreText, _scoreAnim, _score, .4f, LocalizationMediator.Localize("winScore"), false));
		
		yield return new WaitForSeconds(.05f);
		
		yield return StartCoroutine(SetValue(_rewardText, _rewardAnim, _reward, .5f));
		
		yield return new WaitForSeconds(.05f);

		// The restaurant row is skipped entirely when no restaurant bonus was taken.
		if(_restaurant > 0)
		{
			yield return StartCoroutine(SetValue(_patronBonusText, _patronBonusAnim, _restaurant, .5f));
		
			yield return new WaitForSeconds(.05f);
		}

		yield return StartCoroutine(SetValue(_totalText, _totalAnim, _total, .5f));

		yield return new WaitForSeconds(.05f);

		// When accelerated, no particle source is set before crediting.
		if (!_forceAccelerate)
		{
			UserInterface.Global.StandardCurrencyDisplay.SetParticleSource(_coinParticlePoint.position);
		}
		// Coins are credited only after every row has counted up.
		Purchasing.Bank.CreditCurrency(Purchasing.Currency.Standard, _total);

		if(_celebrity > 0)
		{
			yield return new WaitForSeconds(.85f);
			yield return StartCoroutine(CelebrityReward());

			yield return new WaitForSeconds(.05f);
		}
			
		Debug.Log("Credited: " + _total);
		
		//Final exit.
		_endAnimFinished = true;
		_retryButton.interactable = true;
		_continueButton.interactable = true;

		// Finishes a close requested mid-tally; _endAnimFinished is now true, so SafeClose closes
		// at once.
		if(_forceClose)
			SafeClose(_onClose);
	}
	/// <summary>
	/// Animates the setting of a score element.
	/// </summary>
	/// <param name="valueText">The text component to change.</param>
	/// <param name="groupAnim">The animator for the group.</param>
	/// <param name="toValue">The value to accumulate to.</param>
	/// <param name="duration">The duration of the animation.</param>
	/// <param name="formatString">The format string for the text.</param>
	/// <param name="coinSound">True if this accumulation should be accompanied by the sound of flowing coins, false otherwise.</param>
	private IEnumerator SetValue(Text valueText, Animator groupAnim, int toValue, float duration, string formatString = "{0}", bool coinSound = true)
	{
		groupAnim.SetTrigger("Pulse");
		// When accelerated, the loop below runs once and jumps straight to the final value in the
		// same frame.
		if (!_forceAccelerate)
			yield return new WaitForSeconds(.05f);
		
		float startTime = Time.time;
		float t = 0;
		const float coinDuration = .06f; //controlled magic number
		float lastCoin = 0;
		while (t < 1) {
			// Progress comes from elapsed time, so the count takes its duration regardless of
			// frame rate; Lerp clamps t above 1 to toValue.
			t = (Time.time - startTime) / duration;
			int amount = (int)Mathf.Lerp(0, toValue, t);
			valueText.text = string.Format(formatString, amount);
			// At most one coin sound per 0.06 seconds, each 0.005 higher in pitch. Example: a 0.5
			// second count plays about 8 sounds and raises the pitch by about 0.04.
			if(coinSound && Time.time > lastCoin + coinDuration)
			{
				lastCoin = Time.time;
				AudioController.Instance.PlaySound("Coins", _coinPitch);
				_coinPitch += .005f; //controlled magic number
			}
			
			if (!_forceAccelerate) {
				yield return null;
			}
			else {
				t = 1;
			}
		}
		// Sets the exact value, since the truncating cast can leave the last frame short of it.
		valueText.text = string.Format(formatString, toValue);
	}

	private IEnumerator CelebrityReward()
	{
		if(CelebrityHandler.VisitingCelebrity != null)
		{
			/// Set vals
			float celebBonusPercentage = CelebrityHandler.VisitingCelebrity.chosenCelebrity.reward;
			// A visiting celebrity always shows and credits at least one coin.
			if(_celebrity <= 0)
				_celebrity = 1;
			

				/// Behaviour for colebrity reward amount display
				_celebBonusPane.SetActive(true);

				AudioController.Instance.PlaySound("panelWooshOn");
				_celebBonusAnimator.SetBool("Show", true);

				_celebBonusAmount.text = "0";
				// The reward fraction is shown as a percentage; 0.25 displays as "+25%".
				_celebBonusPercentage.text = string.Format("+{0}%", Mathf.RoundToInt(celebBonusPercentage * 100));

				yield return new WaitForSeconds(.3f);
				float tickerTarget = 1f;
				float ticker = 0;
				float lastCoin = -1f;	
				float pitch = 1;	
				// Counts up over one second of frame time; unlike SetValue, this loop is not
				// shortened by _forceAccelerate.
				while(ticker < tickerTarget)
				{
					ticker += Time.deltaTime;
					int lerp = Mathf.RoundToInt(Mathf.Lerp(0, _celebrity, ticker / tickerTarget));
					_celebBonusAmount.text = lerp.ToString();

					// Sounds are spaced at least 0.06 seconds apart, rising 0.008 in pitch each
					// time.
					if(ticker > lastCoin + .06f)
					{
						lastCoin = ticker;
						AudioController.Instance.PlaySound("Coins"
							, pitch);
						pitch += .008f;
					}

					yield return null;
				}
				yield return new WaitForSeconds(.1f);

				if (!_forceAccelerate)
				{
					UserInterface.Global.StandardCurrencyDisplay.SetParticleSource(_celebBonusSourceLocation.position);
				}
				Bank.CreditCurrency(Currency.Standard, _celebrity);

				_celebBonusAmount.text = _celebrity.ToString();

				yield return new WaitForSeconds(.9f);
				_celebBonusAnimator.SetBool("Show", false);
				AudioController.Instance.PlaySound("panelWooshOff");

				yield return new WaitForSeconds(.3f);

				_celebBonusPane.SetActive(false);

		}
	}

	/// <summary>
	/// Called when the retry button is pressed.
	/// </summary>
	public void TapRetry()
	{
		// A life is spent before closing; without one, the get-life popup opens and this popup
		// stays.
		if (!LifeTracker.Instance.AttemptTakeLife())
		{
			UserInterface.System.PopupMachine.Spawn(new GetLifePopup());
			return;
		}


		UserInterface.Overlays.CurrencyBar.Instance.Hide();

		SafeClose(() => {
			AudioController.Instance.CancelConditionalMusicSwitch();
			SoundPackageLoader.Instance.ReloadFieldMusic();

			// When loading by index fails, the level is loaded from its resource instead.
			if (!MatchMediator.LoadLevel(MatchMediator.CurrentLevelIndex)) {
				string resource = MatchMediator.CurrentLevelResource;
				MatchMediator.LoadLevelResource(resource);
			}
		});
	}
	/// <summary>
	/// Called when the next button is pressed.
	/// </summary>
	public void TapNext()
	{
		AudioController.Instance.CancelConditionalMusicSwitch();
		SafeClose(() => {
			UserInterface.System.StateMachine.LoadNewState(new LandingState(MatchMediator.CurrentLevelIndex));
		});
	}

	public override void Escape ()
	{
		// Back is ignored while continue is disabled, whether the tally is running or the tutorial
		// lock is on.
		if(!_continueButton.interactable)
			return;
		TapNext();
	}
	/// <summary>
	/// Sets the appearance of the popup.
	/// </summary>
	private void SetAppearance()
	{
		// A quest level takes the quest style even if it is also marked hard.
		if(MatchMediator.IsQuestLevel())
		{
			SetToState(LevelType.Quest);
		}
		else if (MatchMediator.CurrentProfile.isHardLevel)
		{
			SetToState(LevelType.Hard);
		}
		else
		{
			SetToState(LevelType.Normal);
		}
	}

	private void SetToState(LevelType type)
	{
		if (OnPanelSet != null)
			OnPanelSet(type);
		
		_questFlair.SetActive(type == LevelType.Quest);
		// The hard-level flair stays off while a celebrity visits and the celebrity header is
		// shown.
		_hardLevelFlair.SetActive(type == LevelType.Hard && CelebrityHandler.VisitingCelebrity == null);
		_hardLevelTitleBacking.SetActive(type == LevelType.Hard);
		_questTitleFlair.SetActive(type == LevelType.Quest);
		for (int i = 0; i < _dynamicColouredTxt.Length; ++i)
			_dynamicColouredTxt[i].color = (type == LevelType.Hard) ? _txtColourHardLevel : _txtColourNormal;
	}

	private void SetCelebImages()
	{
		for (int i = 0; i < _celebHeadImages.Length; ++i)
		{
			Celebrity celeb = CelebrityHandler.VisitingCelebrity.chosenCelebrity;
			// Every header image gets the same visiting celebrity's icon.
			_celebHeadImages[i].sprite = AssetLibraryAssistant.Load<Sprite>("Patron_Celebrity_Icon_" + celeb.id);
		}
	}

	/// <summary>
	/// Editor context-menu entries that preview each style without playing a level.
	/// </summary>
	[ContextMenu("Set Quest Style On")]
	private void SetQuestStyleOn()
	{
		SetToState(LevelType.Quest);
	}
	[ContextMenu("Set Default Style On")]
	private void SetDefaultStyleOn()
	{
		SetToState(LevelType.Normal);
	}
	[ContextMenu("Set Hard Style On")]
	private void SetHardStyleOn()
	{
		SetToState(LevelType.Hard);
	}
}
