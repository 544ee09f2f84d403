/*
 * Switches an Image's sprite by level type, falling back to the default sprite when no variant is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public abstract class SpriteSetter : AppearenceSetter {
	public Sprite defaultLevel;
	public Sprite questLevel;
	public Sprite hardLevel;

	[ContextMenu("Cache Default from current")]
	public void CacheDefault() {
		Image img = GetComponent<Image>();
		defaultLevel = img.sprite;
	}

	protected override void SetAppearence(LevelType type) {
		Image img = GetComponent<Image>();

		// A LevelType value other than Normal, Quest or Hard leaves the sprite unchanged.
		if(type == LevelType.Normal) {
			img.sprite = defaultLevel;
		}

		if(type == LevelType.Quest) {
			img.sprite = questLevel == null ? defaultLevel : questLevel;
		}

		if(type == LevelType.Hard) {
			img.sprite = hardLevel == null ? defaultLevel : hardLevel;
		}
	}
}
