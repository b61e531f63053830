/*
 * Drives the game's menus through scripted Play sessions and checks, with xUnit, which screens are
 * listed, what they show and what each choice stores or changes. Most tests start from Home, chain
 * click, key, drag and wait commands through Play.Do, and compare Play.Screens with expected lists
 * of screen names. State is read from the static GameManager.instance, SoundManager.instance and
 * PlayerPrefs, so each assertion depends on the commands before it having run in order. The
 * frame-level tests at the end use ToGame, StepUntil and Engine.Step to advance one frame at a
 * time and sample textures or alpha values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests {
	/// <summary>The home screen, with the daily bonus panel a first run opens closed.</summary>
	static Play Home() {
		// The three-second wait lets the first-run panel appear before CloseButton is clicked; the
		// Escape test that needs the panel open builds its own Play instead.
		return new Play().Do("wait 3", "click CloseButton");
	}

	static T Screen<T>(string name) where T : GUIItemsManager {
		// Typed lookup so tests can read a screen manager's fields and its State.
		return Play.Find<T>(name);
	}

	static bool IsActive(Component item) {
		// activeInHierarchy is false when the object or any parent is inactive, so this checks
		// what is really on screen, unlike the activeSelf check on the bonus indicator.
		return item.gameObject.activeInHierarchy;
	}

	[Fact]
	public void TournamentTiersOpenOverSinglePlayerAndCancelGivesInputBack() {
		Play play = Home().Do("click SinglePlayer", "wait 1", "click Tournament", "wait 1");
		// The tier list opens as a popup, so Single Player stays listed under it.
		Assert.Equal(new[] { "TournamentScreen", "SinglePlayerScreen" }, play.Screens());
		string shown = play.Show();
		foreach (TournamentManager tier in GameManager.instance.tournaments) {
			// Each line is built from the tier's own targetScore and getReward, so the check
			// follows the data rather than fixed numbers.
			Assert.Contains("Score More Than " + tier.targetScore + " Reward " + tier.getReward() + " Coins.", shown);
		}
		Assert.Equal(5, GameManager.instance.tournaments.Count);

		// Single Player has no input while the tiers are open.
		play.Do("click Practice", "wait 1");
		// Checking the sub type as well as the screen list shows that the Practice click changed
		// nothing behind the popup.
		Assert.Equal(GameSubType.Tournament, GameManager.instance.Game.gameSubType);
		Assert.Equal(new[] { "TournamentScreen", "SinglePlayerScreen" }, play.Screens());

		play.Do("click CancelButton", "wait 1");
		Assert.Equal(new[] { "SinglePlayerScreen" }, play.Screens());
		// Cancel closed only the popup; a separate Back is needed to reach home.
		play.Do("click BackButton", "wait 1");
		Assert.Equal(new[] { "HomeScreen" }, play.Screens());
	}

	[Fact]
	public void MultiplayerCashPlayDoesNothingBackReturnsHomeAndAModeLowersTheMenuBall() {
		Play play = Home().Do("click MultiPlayer", "wait 1");
		// Captured before CashPlay so the click can be shown to leave the sub type as it was.
		GameSubType subType = GameManager.instance.Game.gameSubType;
		play.Do("click CashPlay", "wait 1");
		Assert.Equal(new[] { "MultiPlayerScreen" }, play.Screens());
		Assert.Equal(subType, GameManager.instance.Game.gameSubType);
		// Zero matches for the Multiplayer_ prefix means CashPlay started nothing.
		Assert.Equal(0, play.Count("Multiplayer_"));

		GUIBallMovement ball = GameManager.instance.UIballMovement;
		play.Do("click BackButton", "wait 1");
		Assert.Equal(new[] { "HomeScreen" }, play.Screens());
		// getStatus is true on the home screen; that state and the height read next are the
		// baseline for the lowering below.
		Assert.True(ball.getStatus());

		float upY = ball.transform.position.y;
		play.Do("click MultiPlayer", "wait 1", "click OnDevice", "wait 0.5");
		Assert.Equal(new[] { "BallSelectionSinglePlayer" }, play.Screens());
		Assert.False(ball.getStatus());
		// Half a second in, the ball need only be lower; after another second it must sit exactly
		// at _DownPos.
		Assert.True(ball.transform.position.y < upY);
		play.Do("wait 1");
		Assert.Equal(ball._DownPos, ball.transform.position);
	}

	[Fact]
	public void SettingsFromHomeStoreEachChoiceAndCancelReturnsHome() {
		Play play = Home().Do("click Setting", "wait 1");
		SoundManager sound = SoundManager.instance;
		float music = sound.BGVolume, fx = sound.FXVolume;
		// Dragging left moves each slider down; each new value must also be stored under its own
		// PlayerPrefs key.
		play.Do("drag MusicSlider -200 0", "drag FXSlider -100 0");
		Assert.True(sound.BGVolume < music);
		Assert.True(sound.FXVolume < fx);
		Assert.Equal(sound.BGVolume, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(sound.FXVolume, PlayerPrefs.GetFloat("FXVolume"));

		Renderer lane = GameManager.instance.mRef.GetComponent<Renderer>();
		// The Off button swaps the lane to the material without reflection and stores
		// RefOnOffButtonOn under RelectionButton; the On button reverses both.
		play.Do("click RefOnOffButtonOff");
		Assert.Same(GameManager.instance.matWithoutReftion, lane.material);
		Assert.Equal("RefOnOffButtonOn", PlayerPrefs.GetString("RelectionButton"));
		play.Do("click RefOnOffButtonOn");
		Assert.Same(GameManager.instance.matWithReflection, lane.material);
		Assert.Equal("RefOnOffButtonOff", PlayerPrefs.GetString("RelectionButton"));

		// Switching the recorder on asks for confirmation first, while switching it off, two steps
		// later, does not.
		play.Do("click RecOnOffButton", "wait 1");
		Assert.Equal(new[] { "RecorderConfirmationScreen", "SettingScreen" }, play.Screens());
		play.Do("click YesButton", "wait 1");
		Assert.Equal(new[] { "SettingScreen" }, play.Screens());
		Assert.Equal(1, PlayerPrefs.GetInt("Recorder"));
		play.Do("click RecOnOffButton", "wait 1");
		Assert.Equal(new[] { "SettingScreen" }, play.Screens());
		Assert.Equal(0, PlayerPrefs.GetInt("Recorder"));

		play.Do("click CancelButton", "wait 1");
		Assert.Equal(new[] { "HomeScreen" }, play.Screens());
	}

	[Fact]
	public void ReflectionSwitchedOffStaysOffAtTheNextStart() {
		// quit ends the session; a new Play built from its Prefs starts again with the stored
		// choices and no fresh setup.
		Play play = Home().Do("click Setting", "wait 1", "click RefOnOffButtonOff", "quit");
		new Play(play.Prefs).Do("wait 3");
		Assert.False(GameManager.instance.mRef.enabled);
		Assert.Same(GameManager.instance.matWithoutReftion, GameManager.instance.mRef.GetComponent<Renderer>().material);
	}

	[Fact]
	public void RateAppPaysOnlyOnTrueAndPrivacyPolicyOpensItsAddress() {
		Play play = Home();
		// Set after Home but before Setting is clicked, so the settings screen opens with this
		// build type in place.
		ExternalInterfaceHandler.Instance.BuildType = eEXTERNAL_Build_Type.FreeWithAlphonso;
		play.Do("click Setting", "wait 1");
		int coins = GameManager.instance.Coins;
		play.Do("click RateApp", "wait 1");
		// Without a rating answer the request goes out once, but no coins are paid and the button
		// stays.
		Assert.Equal(1, play.Count("DirectRateApplication("));
		Assert.Equal(coins, GameManager.instance.Coins);
		Assert.Contains("button RateApp", play.Show());

		// With the answer set to "true", the next click pays 50 coins and removes the button, and
		// it stays gone after the screen is reopened.
		JarClass.SetRatingAnswer("true");
		play.Do("click RateApp", "wait 1");
		Assert.Equal(coins + 50, GameManager.instance.Coins);
		Assert.DoesNotContain("button RateApp", play.Show());
		play.Do("click CancelButton", "wait 1", "click Setting", "wait 1");
		Assert.DoesNotContain("button RateApp", play.Show());

		play.Do("click PrivacyPolicy");
		Assert.Equal(1, play.Count("OpenURL: http"));
	}

	[Fact]
	public void SettingsFromPauseReturnToPause() {
		// An exhibition game needs three BallCover picks before PlayButton; the six-second wait is
		// where pause becomes reachable.
		Play play = Home().Do("click SinglePlayer", "wait 1", "click Exhibition", "wait 1",
			"click BallCover 1", "click BallCover 2", "click BallCover 3", "click PlayButton", "wait 6",
			"click PauseButton", "wait 1", "click SettingButton", "wait 1");
		Assert.Equal("SettingScreen", play.Screens()[0]);
		play.Do("click CancelButton", "wait 1");
		// Cancel returns to the pause screen that opened settings, not to home.
		Assert.Equal("Pause4SinglePlayerScreen", play.Screens()[0]);
		// Escape on settings behaves like its Cancel button.
		play.Do("click SettingButton", "wait 1", "key Escape", "wait 1");
		Assert.Equal("Pause4SinglePlayerScreen", play.Screens()[0]);
	}

	[Fact]
	public void RecordsBrowseTrophiesAndSendTheirRequests() {
		Play play = Home();
		// Marked before Records opens, so the screen shows tier 1 as achieved.
		GameManager.instance.tournaments[1].isAchived = true;
		play.Do("click Records", "wait 1");
		RecordGUIItemsManager record = Screen<RecordGUIItemsManager>("RecordScreen");
		GUITexture achieved = record.achievedImage.GetComponent<GUITexture>();
		Assert.False(IsActive(record.leftArrowButton));
		Assert.True(IsActive(record.trophies[0]));
		// Trophy 0, whose tier is not achieved, shows lockState[0]; trophy 1, achieved, shows
		// lockState[1] after one step right.
		Assert.Same(record.lockState[0], achieved.texture);
		Assert.True(IsActive(record.helpText[0]));

		play.Do("click RightButton");
		Assert.True(IsActive(record.trophies[1]));
		Assert.False(IsActive(record.trophies[0]));
		Assert.Same(record.lockState[1], achieved.texture);
		Assert.False(IsActive(record.helpText[0]));
		Assert.False(IsActive(record.helpTextBGImage));

		// Three more steps reach trophy 4, the last, where the right arrow hides; four steps left
		// return to trophy 0.
		play.Do("click RightButton", "click RightButton", "click RightButton");
		Assert.True(IsActive(record.trophies[4]));
		Assert.False(IsActive(record.rightArrowButton));
		play.Do("click LeftButton", "click LeftButton", "click LeftButton", "click LeftButton");
		Assert.True(IsActive(record.trophies[0]));
		Assert.False(IsActive(record.leftArrowButton));
		Assert.True(IsActive(record.rightArrowButton));

		play.Do("click AchievementButton", "click GlobalScoreButton");
		Assert.Equal(1, play.Count("Show_Achievement("));
		Assert.Equal(1, play.Count("Show_Score("));
	}

	[Fact]
	public void LocalScoreShowsTheTopTenAndResetClearsThem() {
		Play play = Home();
		// Eleven users get scores from 199 down to 189, one more than the ten-row list holds.
		for (int i = 1; i <= 11; i++) {
			EventManager.instance.DataStorage("User" + i, "Name" + i, false);
			EventManager.instance.DataStorage("User" + i + "Score", (200 - i).ToString(), false);
		}
		play.Do("click Records", "wait 1", "click LocalScoreButton", "wait 1");
		Assert.Equal(new[] { "LocalRecordScreen", "RecordScreen" }, play.Screens());
		string shown = play.Show();
		Assert.Contains("text PlayerName1: Name1", shown);
		// Row 10 holds User10 with 200 - 10 = 190; User11, at 189, is the one left off.
		Assert.Contains("text PlayerScore10: 190", shown);
		Assert.DoesNotContain("Name11", shown);

		play.Do("click ResetButton");
		// Reset blanks every row, hides its own button and clears the stored names.
		Assert.DoesNotContain("Name", play.Show());
		Assert.DoesNotContain("button ResetButton", play.Show());
		Assert.Equal(string.Empty, PlayerPrefs.GetString("User1"));

		play.Do("click CancelButton", "wait 1", "click BackButton", "wait 1");
		Assert.Equal(new[] { "HomeScreen" }, play.Screens());
	}

	[Fact]
	public void CreditsReturnWhereUserdataSays() {
		Play play = Home().Do("click Credits", "wait 1");
		Assert.Equal(new[] { "CreditScreen" }, play.Screens());
		// userdata holds the screen Credits came from while it is open and is emptied once Cancel
		// returns there.
		Assert.Equal("HomeScreen", GameManager.instance.screenManager.userdata);
		play.Do("click CancelButton", "wait 1");
		Assert.Equal(new[] { "HomeScreen" }, play.Screens());
		Assert.Equal(string.Empty, GameManager.instance.screenManager.userdata);
	}

	[Fact]
	public void EscapeOnHomeOpensTheQuitDialog() {
		// The first run's bonus panel takes the first Escape; the home screen under it has no input.
		Play play = new Play().Do("wait 3");
		// On a first run the bonus panel is still open here, because this test does not start from
		// Home.
		Assert.Equal(new[] { "HomeScreen", "DailyBonusHandler" }, play.Screens());
		play.Do("key Escape");
		Assert.Equal(new[] { "HomeScreen" }, play.Screens());
		play.Do("key Escape");
		// The quit dialog is a fresh instance, hence the (Clone) name, and it blocks clicks on the
		// home screen under it.
		Assert.Equal(new[] { "QuitScreen(Clone)", "HomeScreen" }, play.Screens());
		play.Do("click SinglePlayer", "wait 1");
		Assert.Equal(new[] { "QuitScreen(Clone)", "HomeScreen" }, play.Screens());

		play.Do("click Yes");
		// Yes only records one ApplicationQuit call; the session goes on, so Cancel can still
		// close the dialog.
		Assert.Equal(1, play.Count("ApplicationQuit("));
		play.Do("click Cancel");
		Assert.Equal(new[] { "HomeScreen" }, play.Screens());
		play.Do("click SinglePlayer", "wait 1");
		Assert.Equal(new[] { "SinglePlayerScreen" }, play.Screens());
	}

	[Fact]
	public void EscapeOnEachScreenDoesWhatItsBackButtonSays() {
		Play play = Home();
		// Each home button's screen must be left by one Escape, back to home alone.
		foreach (string button in new[] { "SinglePlayer", "MultiPlayer", "Records", "Credits", "Setting", "Shop" }) {
			play.Do("click " + button, "wait 1");
			Assert.NotEqual("HomeScreen", play.Screens()[0]);
			play.Do("key Escape", "wait 1");
			Assert.Equal(new[] { "HomeScreen" }, play.Screens());
		}

		// The popups close and give the screen under them its input back.
		play.Do("click SinglePlayer", "wait 1", "click Tournament", "wait 1", "key Escape", "wait 1");
		Assert.Equal(new[] { "SinglePlayerScreen" }, play.Screens());
		play.Do("click BackButton", "wait 1", "click Records", "wait 1", "click LocalScoreButton", "wait 1", "key Escape", "wait 1");
		Assert.Equal(new[] { "RecordScreen" }, play.Screens());
		play.Do("click BackButton", "wait 1");
		Assert.Equal(new[] { "HomeScreen" }, play.Screens());
	}

	[Fact]
	public void EscapeInAGameAsksBeforeLeavingBallSelectionAndPausesPlay() {
		// Escape on ball selection asks before leaving, and No keeps the player there.
		Play play = Home().Do("click SinglePlayer", "wait 1", "click Exhibition", "wait 1", "key Escape", "wait 1");
		Assert.Equal(new[] { "AreYouSureScreen", "BallSelection" }, play.Screens());
		play.Do("click NoButton", "wait 1", "click BallCover 1", "click BallCover 2", "click BallCover 3", "click PlayButton", "wait 6");
		Assert.Equal(new[] { "SelectBallScreen" }, play.Screens());
		play.Do("key Escape", "wait 1");
		Assert.Equal(new[] { "Pause4SinglePlayerScreen" }, play.Screens());
		// Escape toggles pause: a second press resumes the game.
		play.Do("key Escape", "wait 1");
		Assert.Equal(new[] { "SelectBallScreen" }, play.Screens());

		// Escape pauses, MenuButton leaves the game, and a Practice ball selection then needs
		// Escape and Yes to reach home.
		play.Do("key Escape", "wait 1", "click MenuButton", "wait 1", "click SinglePlayer", "wait 1", "click Practice", "wait 1",
			"key Escape", "wait 1", "click YesButton", "wait 1");
		Assert.Equal(new[] { "HomeScreen" }, play.Screens());
	}

	[Fact]
	public void ClicksAreTakenOnlyWhileSettled() {
		Play play = Home().Do("click SinglePlayer");
		HomeScrenGUIItemsManager home = Screen<HomeScrenGUIItemsManager>("HomeScreen");
		// A screen leaves Enter state as soon as one button is taken, so the Records click that
		// follows is ignored.
		Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Exiting, home.State);
		play.Do("click Records");
		// Stepping frame by frame catches the next screen while it is still entering.
		while (GameObject.Find("SinglePlayerScreen") == null) {
			Engine.Step();
		}
		Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Enter, Screen<SinglePlayerGUIItemsManager>("SinglePlayerScreen").State);
		// This Back falls in the Enter state and is ignored, so only the second Back returns home.
		play.Do("click BackButton", "wait 1");
		Assert.Equal(new[] { "SinglePlayerScreen" }, play.Screens());
		play.Do("click BackButton", "wait 1");
		Assert.Equal(new[] { "HomeScreen" }, play.Screens());
	}

	[Fact]
	public void DailyBonusButtonOpensThePanelAndTheIndicatorShowsAnUnclaimedBonus() {
		Play play = Home().Do("wait 1");
		GameObject indicator = Screen<HomeScrenGUIItemsManager>("HomeScreen").dailyBonusIndicator;
		// The indicator is on while the day's bonus is unclaimed.
		Assert.True(indicator.activeSelf);

		play.Do("click DailyBonus");
		Assert.Equal(new[] { "HomeScreen", "DailyBonusHandler" }, play.Screens());
		play.Do("click Records", "wait 1");
		Assert.Equal(new[] { "HomeScreen", "DailyBonusHandler" }, play.Screens());

		// Claiming day one and closing hides the indicator; the extra 0.1 s gives the panel time
		// to close.
		play.Do("click DayOneButton", "click CloseButton", "wait 1.1");
		Assert.Equal(new[] { "HomeScreen" }, play.Screens());
		Assert.False(indicator.activeSelf);
		play.Do("click Records", "wait 1");
		Assert.Equal(new[] { "RecordScreen" }, play.Screens());
	}

	/// <summary>A game of the given mode up to the screen where the player picks a ball.</summary>
	static Play ToGame(string mode) {
		// No wait follows PlayButton; callers wait or step to the point they need.
		return Home().Do("click SinglePlayer", "wait 1", "click " + mode, "wait 1",
			"click BallCover 1", "click BallCover 2", "click BallCover 3", "click PlayButton");
	}

	static void StepUntil(System.Func<bool> condition) {
		// At most 300 frames, so a condition that is never met fails the assertion rather than
		// looping forever.
		for (int i = 0; i < 300 && !condition(); i++) {
			Engine.Step();
		}
		Assert.True(condition());
	}

	/// <summary>Whether each change in the textures seen is to the next one of the cycle.</summary>
	static int StepsInOrder(Texture[] seen, Texture2D[] cycle) {
		int steps = 0;
		for (int i = 1; i < seen.Length; i++) {
			if (seen[i] != seen[i - 1]) {
				// The expected texture is the one after the previous sample, wrapping at the end;
				// with cycle A,B,C, samples A,A,B,C,A give 3 steps. A texture outside the cycle
				// gives IndexOf -1, so cycle[0] is expected next.
				Assert.Same(cycle[(System.Array.IndexOf(cycle, seen[i - 1]) + 1) % cycle.Length], seen[i]);
				steps++;
			}
		}
		return steps;
	}

	[Fact]
	public void TutorialAnimationsCycleTheirTexturesAndTheTipsPopUpShowsATipEachEntry() {
		ToGame("Practice");
		StepUntil(() => GameObject.Find("TapToSkipScreen") != null);
		TapToSkipGUIItemsManager tap = Screen<TapToSkipGUIItemsManager>("TapToSkipScreen");
		GUIFrameAnimation touch = tap.touchTut.GetComponent<GUIFrameAnimation>();
		GUIAnimationImage mouse = tap.mouseTut.GetComponent<GUIAnimationImage>();
		PopUpGUIItemManager tips = GameObject.Find("TipsPopUp").GetComponent<PopUpGUIItemManager>();
		GUIText tip = tips.displayText.GetComponent<GUIText>();
		// The mouse tutorial is hidden on this device (the screen's Start); shown, it animates too.
		Engine.Step();
		mouse.gameObject.SetActive(true);

		// 45 frames in all: touch runs for frames 0 to 19, is paused from 20 and resumes at 32,
		// when the mouse animation is stopped.
		const int Frames = 45, PauseAt = 20, ResumeAt = 32;
		Texture[] touchSeen = new Texture[Frames], mouseSeen = new Texture[Frames];
		eGUI_ITEMS_MANAGER_STATE tipsState = tips.State;
		int entries = 0;
		for (int f = 0; f < Frames; f++) {
			if (f == PauseAt) {
				touch.SendMessage("OnPause");
			}
			if (f == ResumeAt) {
				touch.SendMessage("OnResume");
				mouse._isAnimationRequired = false;
			}
			Engine.Step();
			touchSeen[f] = touch.GetComponent<GUITexture>().texture;
			mouseSeen[f] = mouse.GetComponent<GUITexture>().texture;
			// Blanking the text when the popup starts exiting makes the next Enter prove a new tip
			// was set.
			if (tips.State != tipsState && tips.State == eGUI_ITEMS_MANAGER_STATE.Exiting) {
				tip.text = string.Empty;
			}
			if (tips.State != tipsState && tips.State == eGUI_ITEMS_MANAGER_STATE.Enter) {
				Assert.Contains(tip.text, GameManager.instance.tips);
				entries++;
			}
			tipsState = tips.State;
		}
		Assert.True(StepsInOrder(touchSeen.Take(PauseAt).ToArray(), touch._AnimationTextures) >= 3);
		// Skip(19).Take(13) covers samples 19 to 31, from the last frame before the pause to the
		// frame before resume, which must show no change.
		Assert.Equal(0, StepsInOrder(touchSeen.Skip(PauseAt - 1).Take(ResumeAt - PauseAt + 1).ToArray(), touch._AnimationTextures));
		Assert.True(StepsInOrder(touchSeen.Skip(ResumeAt).ToArray(), touch._AnimationTextures) >= 1);
		Assert.True(StepsInOrder(mouseSeen.Take(ResumeAt).ToArray(), mouse._AnimationTextures) >= 3);
		// Once _isAnimationRequired is off, the mouse shows its first texture on every frame.
		Assert.All(mouseSeen.Skip(ResumeAt), t => Assert.Same(mouse._AnimationTextures[0], t));
		Assert.True(entries >= 2);
	}

	[Fact]
	public void UIFadePulsesTheLastShotOnlyWhileTheScoreCardIsSettled() {
		// Picks a ball, throws it with a drag and knocks down three pins so the score card
		// appears.
		Play play = ToGame("Exhibition").Do("wait 6", "click 1", "wait 3", "drag Ball 0 300", "knock 1 2 3");
		StepUntil(() => GameObject.Find("ScoreCardScreen") != null);
		ScoreCardGUIItemsManager card = Screen<ScoreCardGUIItemsManager>("ScoreCardScreen");
		GUIText shot = card.transform.Find("1_1_1").GetComponent<GUIText>();
		Assert.NotNull(shot.GetComponent<UIFade>());
		Engine.Step();
		float entering = shot.color.a;
		// The alpha must hold still for as long as the card is entering.
		while (card.State == eGUI_ITEMS_MANAGER_STATE.Enter) {
			Assert.Equal(entering, shot.color.a);
			Engine.Step();
		}
		// max is taken only once alpha has dropped below 0.1, so max above 0.9 shows the shot
		// faded and came back within 45 frames.
		float min = 1f, max = 0f;
		for (int i = 0; i < 45; i++) {
			Engine.Step();
			min = Mathf.Min(min, shot.color.a);
			if (min < 0.1f) {
				max = Mathf.Max(max, shot.color.a);
			}
		}
		Assert.True(min < 0.1f);
		Assert.True(max > 0.9f);
	}
}
