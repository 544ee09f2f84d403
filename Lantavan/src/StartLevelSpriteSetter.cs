/*
 * Sprite setter driven by StartLevelControl.OnPanelSet; subscribing and unsubscribing are
 * forwarded to that static event.
 */
using LANTAVAN.Server;
using UserInterface.Popups;

public class StartLevelSpriteSetter : SpriteSetter {
	protected override event System.Action<LevelType> OnChanged {
		add { StartLevelControl.OnPanelSet += value; }
		remove { StartLevelControl.OnPanelSet -= value; }
	}
}
