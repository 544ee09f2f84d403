/*
 * Abstract base for reward displays that are set up from an integer amount.
 */
using UnityEngine;
using UnityEngine.UI;
using LANTAVAN.AssetLibrary;

public abstract class RewardItem : MonoBehaviour {
	public abstract void SetUp(int amount);
}
