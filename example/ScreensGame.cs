/*
 * Builds the in-game screen templates on the main manager in a fixed order: tutorial overlay, ball
 * select, play screen and empty screen, then the score card, pause and game over screens in their
 * one- and two-player forms, and the trophy screen. Each Button, Image, Plain and Place call takes
 * the next free cell, so changing the order here only moves items between cells and never makes
 * two share one. Text items go on their own grid. The score slots come from ScoreSlots, so the
 * pause screen's scores array follows that helper's naming order.
 */
using UnityEngine;

namespace Example {
	/// <summary>The screens of a game: from the tap-to-skip tutorial to the trophy.</summary>
	public static partial class Screens {
		static void BuildGame(ScreenManager main) {
			TapToSkip(main);

			GameObject screen = NewScreen("SelectBallScreen", main);
			SelectBallGUIItemsManager selectBall = screen.AddComponent<SelectBallGUIItemsManager>();
			selectBall.PauseButton = Button(screen, "PauseButton");
			selectBall.timerBG = Image(screen, "TimerBG");
			selectBall.timer = Text(screen, "Timer");
			selectBall.playerNameBG = Image(screen, "PlayerNameBG");
			// The manager takes an array of name texts, so the single name text is wrapped in a
			// one-element array.
			selectBall.playerName = new[] { Text(screen, "PlayerName") };

			screen = NewScreen("GamePlayScreenFull", main);
			GamePlayGUIItemsManager gamePlay = screen.AddComponent<GamePlayGUIItemsManager>();
			gamePlay.PauseButton = Button(screen, "PauseButton");
			gamePlay.replayButton = Button(screen, "Replay");
			// The ball selection button is made with no field bound, so it exists only by its name
			// under the screen.
			Button(screen, "BallSelection");
			gamePlay.timerBG = Image(screen, "TimerBG");
			gamePlay.timer = Text(screen, "Timer");

			// The empty screen carries only its manager and takes no cell.
			NewScreen("EmptyScreen", main).AddComponent<EmptyScreenGUIItemsanager>();

			ScoreCard("ScoreCardScreen", main, true);
			ScoreCard("TAPScoreCardScreen", main, false);
			Pause("Pause4SinglePlayerScreen", main, 1);
			Pause("Pause4MultiplayerScreen", main, 2);
			GameOver("GameOverSinglePlayerScreen", main, 1);
			GameOver("GameOverMultiPlayerScreen", main, 2);
			Trophy(main);
		}

		/// <summary>
		/// The tutorial overlay: a touch tutorial (frame animation) and a mouse one (animated
		/// image), and the tips popup that shows a new tip each time it enters.
		/// </summary>
		static void TapToSkip(ScreenManager main) {
			GameObject screen = NewScreen("TapToSkipScreen", main);
			TapToSkipGUIItemsManager tap = screen.AddComponent<TapToSkipGUIItemsManager>();
			GameObject touch = Child(screen, "TouchTutorial");
			// Place adds the GUITexture and takes a cell before the animation goes on; the three
			// frames come from Blanks, named TouchTutorial1 to TouchTutorial3.
			Place(touch, NextCell());
			GUIFrameAnimation touchAnimation = touch.AddComponent<GUIFrameAnimation>();
			touchAnimation._AnimationTextures = Blanks("TouchTutorial", 3);
			touchAnimation._DelayBWFrames = 0.2f;
			tap.touchTut = touch.transform;
			GameObject mouse = Child(screen, "MouseTutorial");
			Place(mouse, NextCell());
			GUIAnimationImage mouseAnimation = mouse.AddComponent<GUIAnimationImage>();
			mouseAnimation._AnimationTextures = Blanks("MouseTutorial", 3);
			mouseAnimation._DelayBWFrames = 0.2f;
			tap.mouseTut = mouse.transform;
			tap.text = new[] { Text(screen, "TapText"), Text(screen, "TapTextShadow") };

			// The tips popup is a child of the overlay and is not added to any manager's screen
			// list, so it is part of the overlay template rather than a screen of its own.
			GameObject tips = Child(screen, "TipsPopUp");
			PopUpGUIItemManager tipsPopUp = tips.AddComponent<PopUpGUIItemManager>();
			tipsPopUp.screenType = PopUpGUIItemManager.ScreenType.AlwaysAnimate;
			tipsPopUp.displayText = Text(tips, "Tip");
		}

		/// <summary>The score card after a shot; the Practice (TAP) one shows no frames.</summary>
		static void ScoreCard(string name, ScreenManager main, bool withFrames) {
			GameObject screen = NewScreen(name, main);
			ScoreCardGUIItemsManager card = screen.AddComponent<ScoreCardGUIItemsManager>();
			Button(screen, "TapButton");
			card.text = new[] { Text(screen, "TapText"), Text(screen, "TapTextShadow") };
			if (withFrames) {
				card.playerNames.Add(Text(screen, "PlayerName1"));
				// The one-player slots are made but bound to no field: 31 texts, from 1_1_1,
				// 1_1_2, 1_t_1 through 1_10_1, 1_10_2, 1_10_3 and 1_t_10.
				ScoreSlots(screen, 1);
			}
		}

		static void Pause(string name, ScreenManager main, int players) {
			GameObject screen = NewScreen(name, main);
			PauseScreenGUIItemsManager pause = screen.AddComponent<PauseScreenGUIItemsManager>();
			foreach (string button in new[] { "ResumeButton", "MenuButton", "SettingButton" }) {
				Button(screen, button);
			}
			pause.restartButton = Button(screen, "RestartButton");
			pause.scorecard = Image(screen, "ScoreCard");
			for (int p = 1; p <= players; p++) {
				pause.playerNames.Add(Text(screen, "PlayerName" + p));
			}
			// For two players the array holds 62 slots, player 1's 31 first; within a frame the
			// shots come before the total, so player 2's frame 1 starts at index 31.
			pause.scores = ScoreSlots(screen, players).ToArray();
		}

		static void GameOver(string name, ScreenManager main, int players) {
			GameObject screen = NewScreen(name, main);
			GameOverGUIItemsManager gameOver = screen.AddComponent<GameOverGUIItemsManager>();
			gameOver.mainMenuButton = Button(screen, "MenuButton");
			gameOver.mainRestartButton = Button(screen, "RestartButton");
			// One new-high-score image per player, named NewHighScore1 upward.
			gameOver.newHighScore = Images(screen, "NewHighScore", players);
			if (players > 1) {
				// The online game has only the middle menu button; the last winner image is the tie.
				gameOver.middleMenuButton = Button(screen, "MiddleMenuButton");
				gameOver.winnerImages = new[] { Image(screen, "WinnerP1"), Image(screen, "WinnerP2"), Image(screen, "Tie") };
			}
			else {
				// A single-player game over gets an empty winner array rather than null.
				gameOver.winnerImages = new GUIItemImage[0];
			}
			for (int p = 1; p <= players; p++) {
				gameOver.playerNames.Add(Text(screen, "PlayerName" + p));
			}
			// The slots are made for each player but bound to no field here.
			ScoreSlots(screen, players);
		}

		static void Trophy(ScreenManager main) {
			GameObject screen = NewScreen("TrophyScreen", main);
			TrophyGUIItemsManager trophy = screen.AddComponent<TrophyGUIItemsManager>();
			Button(screen, "TapButton");
			// The manager keeps the trophies as GameObjects, so the images are made first and
			// their objects copied over by index, Trophy1 at index 0 through Trophy5 at index 4.
			GUIItemImage[] trophies = Images(screen, "Trophy", 5);
			trophy.trophies = new GameObject[trophies.Length];
			for (int i = 0; i < trophies.Length; i++) {
				trophy.trophies[i] = trophies[i].gameObject;
			}
			trophy.reward = Text(screen, "Reward");
			trophy.minRequiredScore = Text(screen, "MinRequiredScore");
			trophy.currentScoreText = Text(screen, "CurrentScore");
			trophy.achievedImage = Image(screen, "Achieved");
			trophy.failedImage = Image(screen, "Failed");
			// The tap-to-skip text and its shadow are bound as plain GUIText labels, not as text
			// items.
			trophy._ClicktoImage = Label(screen, "TapToSkip");
			trophy._ClickToBGImage = Label(screen, "TapToSkipShadow");
			// The celebration burst spawned each second of a won tournament; it removes itself.
			GameObject particle = Engine.Template("CelebParticle");
			particle.AddComponent<SelfDestructor>().Destoytimer = 1f;
			trophy.celebParticlePrefab = particle;
		}
	}
}
