/*
 * Pause popup controller that sets MatchMediator.InputStop while open. Continue and Escape close
 * it, Options opens an OptionsPopup over it, and Exit closes it before quitting the level.
 */
using UnityEngine;
using UserInterface.Popups;
using UserInterface.System;
using UserInterface.States;

namespace UserInterface.Popups {
	public class PauseControl : AnimatedPopupControl {
		public void TapContinue() {
			Close();
		}

		public void TapOptions() {
			PopupMachine.Spawn(new OptionsPopup(false), true);
		}

		public void TapExit() {
			Close();
			MatchMediator.QuitLevel();
		}

		public override void BeginPopup() {
			base.BeginPopup();
			MatchMediator.InputStop = true;
		}

		public override void Close() {
			// Input is released on every Close, including the TapExit path before QuitLevel runs.
			base.Close();
			MatchMediator.InputStop = false;
		}

		public override void Escape() {
			TapContinue();
		}
	}
}
