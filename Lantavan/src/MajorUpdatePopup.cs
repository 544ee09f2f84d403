/*
 * Popup whose UI resource name is chosen by the caller at construction.
 */
using UserInterface.System;

public class MajorUpdatePopup:Popup
{
	private readonly string _uiResource;

	public MajorUpdatePopup(string resource)
	{
		_uiResource = resource;
	}
	protected override string UiToLoad
	{
		get { return _uiResource; }
	}
}
