/*
 * Drives the restaurant level display: a basic bar for current progress, a bonus bar for previewed
 * or incoming gains, and current and next level numbers. Start subscribes to the restaurant
 * editor's update and preview events, which OnDestroy removes. Each event calls SetAmounts, which
 * stops any running animation and loop sound, then shows a preview, animates a purchase gain, or
 * snaps to the current state. PatronQueue supplies Vector2 pairs with x the level and y its fill.
 * The last level and fill are kept between calls so a purchase animates from where the bar was.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UserInterface.States;
using LANTAVAN.Localization;

public class RestaurantStatBar : MonoBehaviour {
	/// <summary>
	/// Indices into both _bars and _barAnims.
	/// </summary>
	const int _BASIC_BAR = 0;
	const int _BONUS_BAR = 1;

	/// <summary>
	/// Persistent UI components
	/// </summary>
	[SerializeField]
	private LerpIntText _currentLevel;
	[SerializeField]
	private LerpIntText _nextLevel;
	[SerializeField]
	private LerpImageFill[] _bars;
	[SerializeField]
	private Animator[] _barAnims;

	/// <summary>
	/// Special UI components
	/// </summary>
	[SerializeField]
	private RestaurantControl _restaurantControl;

	/// <summary>
	/// Maintanence variables
	/// </summary>
	private bool _startPulseIgnore = false;
	private float _lastBasicAmount;
	private int _lastBasicLevel;
	private AudioSource _loopSrc;
	private Coroutine _settingTarget;

	private void Start () {
		RestaurantEditor.OnRestaurantUpdated += OnRestaurantUpdated;
		RestaurantEditor.OnRestaurantPreviewed += OnRestaurantPreviewed;
		SetAmounts(false);
	}

	private void OnDestroy() {
		RestaurantEditor.OnRestaurantUpdated -= OnRestaurantUpdated;
		RestaurantEditor.OnRestaurantPreviewed -= OnRestaurantPreviewed;
	}

	/// <summary>
	/// Clears pulsing each time the bar is shown, except that a basic-bar pulse set by
	/// PulseCapacity just before survives one enable.
	/// </summary>
	private void OnEnable () {
		if(!_startPulseIgnore) {
			_barAnims[_BASIC_BAR].SetBool("Pulse", false);
		}
		_startPulseIgnore = false;

		_barAnims[_BONUS_BAR].SetBool("Pulse", false);
	}

	void OnRestaurantPreviewed(RestaurantProduct product)
	{
		SetAmounts(false, product);
	}

	void OnRestaurantUpdated(RestaurantBuilding.RestaurantData data, bool fromPurchase, RestaurantProduct product)
	{
		SetAmounts(fromPurchase);
	}

	void SetAmounts(bool fromPurchase, RestaurantProduct previewProduct = null)
	{
		if(_settingTarget != null)
			StopCoroutine(_settingTarget);
		if(_loopSrc != null) {
			AudioController.Instance.StopLoop(_loopSrc);
			_loopSrc = null;
		}

	  Vector2 current = PatronQueue.LevelPair;
		SetBarTime(_BONUS_BAR, .5F);
		SetBarTime(_BASIC_BAR, .5F);

		// An already purchased product counts as no preview and falls through to the purchase or
		// plain branch.
		if(previewProduct!=null && previewProduct.IsPurchased())
			previewProduct = null;

		if(previewProduct != null) {
			Vector2 target = PatronQueue.PreviewPatronsInLine(previewProduct.Value);
			// The preview crosses a level, so the bonus bar sweeps level by level; otherwise it
			// slides to the previewed fill behind the unchanged basic bar.
			if(target.x > current.x) {
				_settingTarget = StartCoroutine(AnimateBonusOverlap((int) current.x, (int) target.x, target.y, current.y));
			}
			else {
				SetBarTarget(_BONUS_BAR, target.y);
				SetBasicBarInstant((int) current.x, current.y);
			}
		}
		else if(fromPurchase)
		{
			// The level rose since the last call, so animate from the remembered level and fill;
			// otherwise jump to the old fill and slide both bars to the new one with a half-second
			// gain sound.
			if(current.x > _lastBasicLevel)
			{
				_settingTarget = StartCoroutine(AnimateLevelOverlap(_lastBasicLevel, (int) current.x, current.y, _lastBasicAmount));
			}
			else
			{
				SetBasicBarInstant((int) current.x, _lastBasicAmount);
				SetBarTarget(_BASIC_BAR, current.y);
				SetBarTarget(_BONUS_BAR, current.y);
				_settingTarget = StartCoroutine(StopAudio());
			}
		}
		else
		{
			// Plain refresh: the bonus bar empties and the basic bar snaps to the current state.
			SetBarTarget(_BONUS_BAR, 0);
			SetBasicBarInstant((int) current.x, current.y);
		}

		// Stored for the next purchase; previews store the current level too, not the previewed
		// one.
		_lastBasicLevel = (int) current.x;
		_lastBasicAmount = current.y;
	}

	IEnumerator StopAudio()
	{
		_loopSrc = AudioController.Instance.PlayLoop("RestaurantGainXP");
		yield return new WaitForSeconds(.5F);

		if(_loopSrc != null) {
			AudioController.Instance.StopLoop(_loopSrc);
			_loopSrc = null;
		}
	}

	void SetBasicBarInstant(int level, float progress)
	{
		SetBarInstant(_BASIC_BAR, progress);
		_currentLevel.SetTo(level);
		_nextLevel.SetTo(level+1);
	}

	IEnumerator AnimateBonusOverlap(int current, int target, float amount, float startPos)
	{
		// Per-level time shrinks as more levels are crossed: one level gives 0.5s, four give
		// Lerp(0.5, 0.25, 0.5) = 0.375s, and Lerp clamps seven or more at 0.25s.
		float duration = Mathf.Lerp(0.5F, 0.25F, ((target-current)-1)/6F);
		SetBarTime(_BONUS_BAR, duration);
		SetBarInstant(_BASIC_BAR, startPos);
		
		float endPos = 1;

		// Runs target-current+1 passes; each fills the bonus bar to full, except the pass at
		// target, which fills only to the preview amount.
		while(current <= target)
		{
			_currentLevel.SetTo(current);
			_nextLevel.SetTo(current+1);
			SetBarInstant(_BONUS_BAR, startPos);
			SetBarTarget(_BONUS_BAR, endPos);
			yield return new WaitForSeconds(duration);
			// Only the first pass starts mid-bar; once that level is done the basic bar is
			// cleared, and later passes start from zero.
			if(startPos > 0) {
				SetBarInstant(_BASIC_BAR, 0);
			}
			current++;
			startPos = 0;

			if(current == target)
				endPos = amount;
		}
	}

	IEnumerator AnimateLevelOverlap(int current, int target, float amount, float startPos)
	{
		// Same scheme as AnimateBonusOverlap but slower: 0.6s for one level down to 0.4s for seven
		// or more.
		float duration = Mathf.Lerp(0.6F, 0.4F, ((target-current)-1)/6F);
		SetBarTime(_BASIC_BAR, duration);
		float endPos = 1;
		_loopSrc = AudioController.Instance.PlayLoop("RestaurantGainXP");
		int startLevel = current;

		while(current <= target)
		{
			// The first pass shows the level already reached, so the event fires once per level
			// actually entered.
			if(current > startLevel) 
				AnalyticsMediator.FireDiscreteEvent("Restaurant:Levelup:Level", current);
			_currentLevel.SetTo(current);
			_nextLevel.SetTo(current+1);
			SetBarInstant(_BASIC_BAR, startPos);
			SetBarTarget(_BASIC_BAR, endPos);
			SetBarInstant(_BONUS_BAR, endPos);
			yield return new WaitForSeconds(duration);
			if(startPos > 0)
				SetBarInstant(_BASIC_BAR, 0);
			current++;
			startPos = 0;

			if(current == target)
				endPos = amount;
		}

		// Runs once after the last level: stops the gain loop, plays the level-up sounds, updates
		// analytics and pops the level-up display.
		if(_loopSrc != null) {
			AudioController.Instance.StopLoop(_loopSrc);
			_loopSrc = null;
		}
		AudioController.Instance.PlaySound("Level_Up_Flourish", 1F, false, .1F, 0F, 1F, true, false, .2F);
		AudioController.Instance.PlaySound("RestaurantLevelUp", 1F, false, .1F, 0F, 1F, false, false, .2F);

		AnalyticsMediator.SetRestaurantDimension();
		_restaurantControl.PopLevelUp();
	}

	void SetBarInstant(int bar, float target)
	{
		// Out-of-range indices are ignored, so a shorter _bars array does nothing instead of
		// throwing.
		if(bar < 0 || bar >= _bars.Length) return;
		_bars[bar].SetTargetInstant(target);
	}

	void SetBarTarget(int bar, float target)
	{
		if(bar < 0 || bar >= _bars.Length) return;
		_bars[bar].SetTarget(target);
	}

	void SetBarTime(int bar, float time)
	{
		if(bar < 0 || bar >= _bars.Length) return;
		_bars[bar].SetLerpTime(time);
	}

	void SetBarActive(int bar, bool active)
	{
		if(bar < 0 || bar >= _bars.Length) return;
		_bars[bar].gameObject.SetActive(active);
	}

	public void PulseCapacity(bool pulse) {
		_barAnims[_BASIC_BAR].SetBool("Pulse", pulse);
		// Makes the next OnEnable keep this basic-bar pulse.
		_startPulseIgnore = true;
	}
}
