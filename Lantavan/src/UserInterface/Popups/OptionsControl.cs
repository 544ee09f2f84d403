/*
 * Drives the options popup. BeginPopup syncs the volume knobs and mute toggles from
 * AudioController and fills the texts. It subscribes UpdateTexts to language changes; _assigned
 * makes sure the handler is removed only once, either after the closing animation or on destroy.
 * Buttons cover Facebook connect and disconnect, game-service achievements, support and legal
 * links, the high-fps option and the voice option. A successful Facebook change reloads the
 * current state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UserInterface.System;
using UserInterface.States;
using LANTAVAN.Server;
using LANTAVAN.Localization;
using Mediators;
using SocialModule;

namespace UserInterface.Popups {
	public class OptionsControl : AnimatedPopupControl {
		public Toggle soundToggle;
		public Toggle musicToggle;

		public RadialSlider soundRadial;
		public RadialSlider musicRadial;

		public Text userText;
		public Text versionText;
		public Text fbButtonText;

		public GameObject homeButton;
		public GameObject homeSpacer;

		public LanguageSelectionPanel languagePanel;

		public LerpCanvasGroup fpsTogglePane;
		public GameObject fpsToggleButton;

		public LerpCanvasGroup voiceTogglePane;
		public GameObject voiceToggleButton;

		/// <summary>
		/// InitSound sets the toggles' isOn before these flags become true, so a ToggleSound or
		/// ToggleMusic call caused by that assignment does nothing.
		/// </summary>
		private bool _soundInit = false;
		private bool _musicInit = false;

		private bool _assigned = false;

		public override void BeginPopup() {
			soundRadial.SetPositionFromVolume(AudioController.Instance.soundFXVolume);
			musicRadial.SetPositionFromVolume(AudioController.Instance.musicVolume);
			InitSound();
			UpdateTexts();
			LanguageGlobal.LanguageUpdatedEvent += UpdateTexts;
			_assigned = true;

			// The popup shows either the home button or a spacer in its place, never both.
			if(GetPopup<OptionsPopup>().showLanding) {
				homeButton.SetActive(true);
				homeSpacer.SetActive(false);
			}
			else {
				homeButton.SetActive(false);
				homeSpacer.SetActive(true);
			}

			InitHighFpsButton();
			InitVoiceButton();

			languagePanel.SpawnButtons();

			// The base popup starts only after every widget has been initialised.
			base.BeginPopup();
		}

		public override void ClosePostAnimation() {
			base.ClosePostAnimation();
			RemoveEventAssignment();
		}

		void OnDestroy() {
			RemoveEventAssignment();
		}

		private void RemoveEventAssignment() {
			// This guard makes removal idempotent, so ClosePostAnimation followed by OnDestroy
			// unsubscribes only once.
			if(!_assigned) {
				return;
			}

			LanguageGlobal.LanguageUpdatedEvent -= UpdateTexts;
			_assigned = false;
		}

		private void UpdateTexts() {
			SetUserText();
			SetFbButton();
		}

		private void SetUserText() {
			// The version text is the localized label, a space, the compact version and the build
			// mode string.
			versionText.text = LocalizationMediator.Localize("optionsVersion") + " " + LANTAVAN.Utilities.BuildVersion.Version.compact + LANTAVAN.Utilities.BuildVersion.Version.GetMode();
			userText.text = LocalizationMediator.Localize("optionsUser") + " " + UserAssistant.User.Username;
		}
		
		private void SetFbButton() {
			fbButtonText.text = SocialMediator.LoggedInToFb() ? LocalizationMediator.Localize("optionsLogout") : LocalizationMediator.Localize("optionsConnect");
		}

		private void HandleCallback(Result result) {
			// This function is called under all circumstances.
			// If the login button is tapped, this function is called.
			// If the logout button is tapped, this function is called.
			SetFbButton();

			// On failure only the button label is refreshed. On success the current state is
			// reloaded as a new instance and the popup closes. From a game, the pause popup is
			// destroyed and landing is loaded.
			if(!result.Succeeded) {
				return;
			}

			if(StateMachine.State is LandingState) {
				StateMachine.LoadNewState(new LandingState());
			}

			if(StateMachine.State is RestaurantState) {
				StateMachine.LoadNewState(new RestaurantState());
			}

			if(StateMachine.State is GameState) {
				PausePopup pausePopup = PopupMachine.GetActiveOfType<PausePopup>();
				if(pausePopup != null) {
					pausePopup.Destroy();
				}
				StateMachine.LoadNewState(new LandingState());
			}

			Close();
		}

		private void InitSound() {
			// Each toggle is on when its channel is muted.
			soundToggle.isOn = AudioController.Instance.soundMuted;
			musicToggle.isOn = AudioController.Instance.musicMuted;
			_soundInit = true;
			_musicInit = true;
		}

		public void ToggleSound() {
			if(_soundInit) {
				AudioController.Instance.MuteSoundToggle();
			}
		}

		public void ToggleMusic() {
			if(_musicInit) {
				AudioController.Instance.MuteMusicToggle();
			}
		}

		public void TapFacebook() {
			if(SocialMediator.LoggedInToFb()) {
				// When logged in, a disconnect popup opens. Otherwise a connect popup opens only
				// if the reachability check passes, and the login click is logged either way.
				PopupMachine.Spawn(ConnectingPopup.Disconnect(result => HandleCallback(result)), true);
			}
			else {
				if(LANTAVAN.Utilities.Reachability.IsReachable(true)) {
					PopupMachine.Spawn(ConnectingPopup.Connect(result => HandleCallback(result)), true);
				}
				AnalyticsMediator.FireEvent("Social:ClickedLogin:Options");
			}
		}

		public void TapSocialService() {
			if(SocialModule.SocialMediator.GameService.IsLoggedIn) {
				SocialModule.SocialMediator.GameService.ShowAchievements();
				AnalyticsMediator.FireEvent("GameService:OpenAchievements");
			}
			else {
				// Not yet logged in: initialise, then log in, then show achievements. An
				// initialisation failure is silent; a login failure logs its error.
				SocialMediator.GameService.Init(initResult => {
					if(initResult.Succeeded) {
						SocialModule.SocialMediator.GameService.Login(loginResult => {
							if(loginResult.Succeeded) {
								SocialModule.SocialMediator.GameService.ShowAchievements();
								AnalyticsMediator.FireSocialLogin("GameService", "Options");
							}
							else {
								AnalyticsMediator.FireEvent("GameService:Login Failed-" + loginResult.error);
							}
						});
					}
				});
			}
		}

		public void TapTermsOfService() {
			Application.OpenURL("http://www.studio.example/terms.php");
		}

		public void TapSupport() {
			// Outside registration, an overlay shows during the sign-up check, and support opens
			// only if the options popup is still active when the check returns. The analytics
			// event fires before that callback.
			if(!ServerAssistant.isRegistering) {
				AsyncOverlay.Show(true);
				ServerAssistant.CheckForSignUp(signUpResult => {
					AsyncOverlay.Show(false);

					if(PopupMachine.IsSpecificActive(typeof(OptionsPopup))) {
						Application.OpenURL("http://www.studio.example/support.php");
					}
				});
			}
			else {
				Application.OpenURL("http://www.studio.example/support.php");
			}
			AnalyticsMediator.FireEvent("Options:ClickedSupport");
		}

		public void TapPrivacy() {
			Application.OpenURL("http://www.studio.example/privacy.php");
		}

		public void TapCredits() {
			PopupMachine.Spawn(new CreditsPopup(), true);
		}

		public void TapRestorePurchases() {
		}

		public void TapRateUs() {
			PopupMachine.Spawn(new RateRequestPopup(), true);
		}

		public void GoHome() {
			// Unfreezes the feed before switching to the title state.
			FeedHandler.Instance.SetFreezeOnCurrent(false);
			StateMachine.LoadNewState(new TitleState());
			Close();
		}

		private void InitHighFpsButton() {
			bool isAvailable = FramerateTarget.GetHighFpsAvailable();
			// The fps button is hidden on devices without high fps. The pane state is set without
			// a transition.
			fpsToggleButton.SetActive(isAvailable);

			if(isAvailable) {
				fpsTogglePane.SetVisibleInstant(FramerateTarget.GetIsHighFps());
			}
		}

		private void InitVoiceButton() {
			// PlayerPrefs.GetInt returns 0 for a missing key, so by default voice counts as on and
			// the pane is visible.
			voiceTogglePane.SetVisibleInstant(PlayerPrefs.GetInt("voiceToggleOption") == 0);
		}

		public void ToggleHighFps() {
			bool isOn = !FramerateTarget.GetIsHighFps();

			// Turning high fps on needs confirmation, and cancelling changes nothing. Turning it
			// off takes effect at once.
			if(isOn) {
				GenericPopup popup = new GenericPopup("optionHighFps", "optionHighFpsDesc");
				popup.AddButton("optionHighFpsCancel", ButtonStyle.Reject, null);
				popup.AddButton("optionHighFpsConfirm", ButtonStyle.Confirm, () => {
					fpsTogglePane.SetVisible(true);
					FramerateTarget.SetIsHighFps(true);
				});
				PopupMachine.Spawn(popup, true);
				return;
			}

			fpsTogglePane.SetVisible(false);
			FramerateTarget.SetIsHighFps(false);
		}

		public void ToggleVoiceOption() {

			bool isOff = true;

			// A stored 0 switches voice off and stores 1. Any other value switches voice on and
			// stores 0.
			if(PlayerPrefs.GetInt("voiceToggleOption") == 0) {
				isOff = false;
			}

			if(!isOff) {
				voiceTogglePane.SetVisible(false);
				PlayerPrefs.SetInt("voiceToggleOption", 1);
				MatchTurns.SetVoiceOption(false);
				return;
			}

			voiceTogglePane.SetVisible(true);
			PlayerPrefs.SetInt("voiceToggleOption", 0);
			MatchTurns.SetVoiceOption(true);
		}
	}
}
