/*
 * Popup that loads the Ui_BoosterUnlocked layout and keeps the booster name; constructing it
 * credits the amount to virtual-goods tracking and fires an achievement trigger for spatula
 * boosters.
 */
using UserInterface.System;

public class BoosterUnlockedPopup:Popup
{
    public BoosterUnlockedPopup(string booster, LANTAVAN.Server.BoosterType type, int amount)
    {
	    if(type == LANTAVAN.Server.BoosterType.Spatula)
		    AchievementTriggers.UpdateThereIsNoSpoon();

        Booster = booster;
        // Update internal tracking
        LANTAVAN.Server.GameStateAssistant.UpdateVirtualGoods(
            type, amount, null
        );
    }

	protected override string UiToLoad
	{
		get { return "Ui_BoosterUnlocked"; }
	}

    public string Booster { get; private set; }
}
