/*
 * Shows a reward amount as text; a negative amount hides the text instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardImage : RewardItem {
	public Text text;

	public override void SetUp(int amount) {
		if(amount < 0) {
			text.enabled = false;
			return;
		}

		text.text = amount.ToString();
	}
}
