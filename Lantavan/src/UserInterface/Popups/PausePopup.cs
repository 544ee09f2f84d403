/*
 * Popup definition that loads the Ui_Pause interface.
 */
using UnityEngine;
using UserInterface.Popups;
using UserInterface.System;

namespace UserInterface.Popups {
	public class PausePopup : Popup {
		protected override string UiToLoad {
			get {
				return "Ui_Pause";
			}
		}
	}
}
