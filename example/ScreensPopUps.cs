/*
 * Builds the popup templates: the confirmation dialogs and message popups on the sub and sub-sub
 * managers, the other player's score popups and the ball unlocked popup. Confirmation and PopUp
 * each make a screen, add its manager with the given type and add the texts. Confirmation adds the
 * given buttons in order and, for the unlock type alone, the ball's detail labels. PopUp leaves
 * out the message when it is null.
 */
using UnityEngine;

namespace Example {
	/// <summary>The popups and confirmations over the screens, on the sub and sub-sub managers.</summary>
	public static partial class Screens {
		static void BuildPopUps(ScreenManager main, ScreenManager sub, ScreenManager subsub) {
			Confirmation("AreYouSureScreen", sub, ConfirmationPopUpGUIItemManager.ConfirmationType.Quit, "Are you sure you want to quit?", "YesButton", "NoButton");
			// Premium builds only offer the shop (Yes); the free builds unlock here by coins or videos.
			Confirmation("UnlockBallConfirmationScreen", sub, ConfirmationPopUpGUIItemManager.ConfirmationType.UnlockBall, "Unlock this ball in the shop?", "YesButton", "NoButton");
			// The four buttons of this dialog are made in the order given, each on the next free
			// cell.
			Confirmation("WanttoUnlockballpopup", sub, ConfirmationPopUpGUIItemManager.ConfirmationType.UnlockBall, "Want to unlock this ball?", "Unlock", "VideoButton", "VideoButtonForCoins", "NoButton");
			// The recorder confirmation goes on the sub-sub manager rather than the sub one.
			Confirmation("RecorderConfirmationScreen", subsub, ConfirmationPopUpGUIItemManager.ConfirmationType.Recorder, string.Empty, "YesButton", "NoButton");

			PopUp("WarningPopUpScreen", sub, PopUpGUIItemManager.ScreenType.OneTime, "Hurry up! Time is running out.");
			// No manager of its own: a popup that gives the screen's input back when it closes.
			PopUp("BuyCoinsScreen", sub, PopUpGUIItemManager.ScreenType.InsufficientCoins, "Buy Coins");
			PopUp("InsufficientCoinScreen", subsub, PopUpGUIItemManager.ScreenType.InsufficientCoins, "Not enough coins");
			// The two other-player popups are built the same way and differ only in their screen
			// names.
			OtherPlayer("OtherPlayerDisplayScreen", subsub);
			OtherPlayer("OtherPlayerLastDisplayScreen", subsub);
			PopUp("SparePopUpScreen", sub, PopUpGUIItemManager.ScreenType.OneTime, "SPARE!");
			PopUp("StrikePopUpScreen", sub, PopUpGUIItemManager.ScreenType.OneTime, "STRIKE!");

			// The ball unlocked popup has its own manager type and an OK button, and sits on the
			// sub-sub manager.
			GameObject screen = NewScreen("UnlockedPopUP", subsub);
			screen.AddComponent<UnlockedBallPopUP>();
			Button(screen, "OkButton");
			Text(screen, "Message", "Ball Unlocked");
		}

		static void Confirmation(string name, ScreenManager manager, ConfirmationPopUpGUIItemManager.ConfirmationType type, string heading, params string[] buttons) {
			GameObject screen = NewScreen(name, manager);
			ConfirmationPopUpGUIItemManager popUp = screen.AddComponent<ConfirmationPopUpGUIItemManager>();
			popUp.confiramtionType = type;
			foreach (string button in buttons) {
				Button(screen, button);
			}
			popUp.displayHeadingText = Text(screen, "Heading", heading);
			// Both UnlockBall dialogs get the ball texture and its labels; the quit and recorder
			// dialogs get none.
			if (type == ConfirmationPopUpGUIItemManager.ConfirmationType.UnlockBall) {
				popUp._BallTexture = Plain(screen, "Ball");
				popUp._Ballweight = Label(screen, "BallWeight");
				popUp._Ballcost = Label(screen, "BallCost");
				popUp._AvailableCoins = Label(screen, "AvailableCoins");
				popUp._NotenoughCoins = Label(screen, "NotEnoughCoins", "Not enough coins");
				popUp._Freeball = Label(screen, "FreeBalls");
				popUp._AvailableBalls = Label(screen, "AvailableBalls");
				popUp._RemainingVideos = Label(screen, "RemainingVideos");
				popUp._WatchedVideos = Label(screen, "WatchedVideos");
			}
		}

		static PopUpGUIItemManager PopUp(string name, ScreenManager manager, PopUpGUIItemManager.ScreenType type, string message) {
			GameObject screen = NewScreen(name, manager);
			PopUpGUIItemManager popUp = screen.AddComponent<PopUpGUIItemManager>();
			popUp.screenType = type;
			// A null message leaves out the Message text; OtherPlayer relies on this to add its
			// own texts instead.
			if (message != null) {
				Text(screen, "Message", message);
			}
			return popUp;
		}

		/// <summary>The other device's last shot: its name, frame, shots and total.</summary>
		static void OtherPlayer(string name, ScreenManager subsub) {
			PopUpGUIItemManager popUp = PopUp(name, subsub, PopUpGUIItemManager.ScreenType.OtherPlayerScore, null);
			GameObject screen = popUp.gameObject;
			// Here the popup's displayText holds the player's name, where the tips popup uses it
			// for the tip.
			popUp.displayText = Text(screen, "PlayerName");
			popUp.frameNumber = Text(screen, "FrameNumber");
			// Three shot texts, Shot1 to Shot3, so a tenth frame's third shot has a place.
			popUp.shots = Texts(screen, "Shot", 3);
			popUp.TotalScore = Text(screen, "TotalScore");
		}
	}
}
