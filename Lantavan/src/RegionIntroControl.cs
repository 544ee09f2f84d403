/*
 * Before the tip opens, picks the current region's prefab and localized intro text.
 */
using Mediators;
using LANTAVAN.Localization;
using UnityEngine;
using UnityEngine.UI;

public class RegionIntroControl : TipControl {
	[SerializeField]
	private Text _tipText;

	public override void BeginPopup() {
		// Integer division groups completed levels in blocks of 30, e.g. 65 completed levels gives
		// region 2.
		int currRegion = ProgressionMediator.GetCompletedLevels() / 30;
		_extPrefab = Resources.Load<GameObject>(ChapterMediator.GetChefString(currRegion));
		_tipText.text = LocalizationMediator.Localize("regionIntro" + currRegion);
		base.BeginPopup();
	}
}
