/*
 * Declares a popup whose only customisation is the fixed UI resource name it loads.
 */
using UserInterface.System;

public class NotificationsPopup:Popup
{
	protected override string UiToLoad
	{
		get { return "Ui_Notifications"; }
	}
}
