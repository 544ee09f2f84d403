/// <summary>
/// Tip popup that closes on the next tap and loads the Ui_RegionIntro interface.
/// </summary>
public class RegionIntroPopup : TipPopup {
	public RegionIntroPopup() : base(0, CloseTrigger.NextTap) { }

	protected override string UiToLoad {
		get {
			return "Ui_RegionIntro";
		}
	}
}
