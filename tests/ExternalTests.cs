/*
 * Drives the game through Play's host commands and checks what it asks of the phone, read back
 * from Engine.Log lines that start with "JarClass: ", and what the screens do with the answers. A
 * test takes a mark, Engine.Log.Count, before a step so that Requests(mark) sees only that step's
 * requests, then filters them by method name. Practice and Start share one route into a
 * single-player game: Start picks three balls, presses Play and polls until input is on. GameOver
 * fills one player's running totals and fires the game over event directly, without real throws.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's requests to the phone through ExternalInterfaceHandler, as the Java stand-in logs
/// them ("JarClass: Method(data)"), and what the screens do with its answers.
/// </summary>
public class ExternalTests {
	#region Helpers

	/// <summary>The requests logged since the log line <paramref name="from"/>, as "Method(data)".</summary>
	static List<string> Requests(int from = 0) {
		// Skip(from) drops every line logged before the mark, and the prefix is cut off, so
		// "JarClass: Send_Score(87)" comes back as "Send_Score(87)".
		return Engine.Log.Skip(from).Where(l => l.StartsWith("JarClass: ")).Select(l => l.Substring("JarClass: ".Length)).ToList();
	}

	static List<string> Requests(int from, string method) {
		// Adding "(" to the method name means a longer method name that only begins with the same
		// letters is not counted.
		return Requests(from).Where(r => r.StartsWith(method + "(")).ToList();
	}

	static ExternalInterfaceHandler Handler() {
		// Play.Find returns null when no object has this name, so a test that sets BuildType or
		// reads IsMicOn would then fail with a null reference.
		return Play.Find<ExternalInterfaceHandler>("ExternalInterfaceHandler");
	}

	/// <summary>Home, Single Player, Practice, three balls and Play, until the camera shows the balls to pick.</summary>
	static Play Practice(Play play) {
		return Start(play.Do("wait 3", "click CloseButton", "click SinglePlayer", "wait 2", "click Practice", "wait 2"));
	}

	/// <summary>Three balls and Play on the open ball selection, until the balls to pick take clicks.</summary>
	static Play Start(Play play) {
		play.Do("click BallCover 1", "click BallCover 2", "click BallCover 3", "click PlayButton");
		InputControl control = GameManager.instance.GetComponent<InputControl>();
		// Polls in 0.5 s steps for at most 20 rounds, about 10 s, until SelectBallScreen is the
		// newest screen and input is enabled. The loop ends either way, so the assertion below is
		// what fails if input never comes on.
		for (int i = 0; i < 20 && !(play.Screens()[0] == "SelectBallScreen" && control.enabled); i++) {
			play.Do("wait 0.5");
		}
		Assert.True(control.enabled);
		return play;
	}

	#endregion Helpers

	[Fact]
	public void BannersFollowTheScreens() {
		Play play = new Play().Do("wait 3", "click CloseButton");
		int mark = Engine.Log.Count;
		play.Do("click Records", "wait 2");
		// Only banner requests are compared, because analytics requests land in the same window.
		// Opening Records asks once for the top banner.
		Assert.Equal(new[] { "Show_Banner_Top_Ads()" }, Requests(mark).Where(r => r.Contains("Banner")));

		play.Do("key Escape", "wait 2");
		mark = Engine.Log.Count;
		play.Do("click Setting", "wait 2", "key Escape", "wait 2", "click Shop", "wait 2", "key Escape", "wait 2", "click Credits", "wait 2");
		// Setting, Shop and Credits each hide the banner once, giving exactly three hides in
		// order. The Escape steps between them add no banner request.
		Assert.Equal(new[] { "Hide_Banner_Ads()", "Hide_Banner_Ads()", "Hide_Banner_Ads()" }, Requests(mark).Where(r => r.Contains("Banner")));
		Assert.Equal("CreditScreen", play.Screens()[0]);

		play.Do("key Escape", "wait 2", "click SinglePlayer", "wait 2");
		mark = Engine.Log.Count;
		play.Do("click Practice", "wait 2", "click BallCover 1", "click BallCover 2", "click BallCover 3");
		// Opening Practice shows the top banner, and picking the three balls hides it, in that
		// order.
		Assert.Equal(new[] { "Show_Banner_Top_Ads()", "Hide_Banner_Ads()" }, Requests(mark).Where(r => r.Contains("Banner")));
		mark = Engine.Log.Count;
		play.Do("click PlayButton", "wait 3");
		// Pressing Play brings the top banner back once within the 3 s wait.
		Assert.Equal(new[] { "Show_Banner_Top_Ads()" }, Requests(mark).Where(r => r.Contains("Banner")));
	}

	[Fact]
	public void PauseScreenAdsAreSpacedByTheAdsHandler() {
		// The scene's AdsHandler lets the first one out 20 s after the start, then one each 30 s.
		Play play = Practice(new Play()).Do("click 1", "wait 3");
		int mark = Engine.Log.Count;
		play.Do("click PauseButton", "wait 2");
		Assert.Equal("Pause4SinglePlayerScreen", play.Screens()[0]);
		play.Do("click ResumeButton", "wait 6");
		// No interstitial is asked for this early, even across a pause and resume.
		Assert.Empty(Requests(mark, "Show_FullScreen_Ads"));

		play.Do("click PauseButton", "wait 2", "click ResumeButton", "wait 23", "click PauseButton", "wait 2");
		// After a further 23 s wait, the third pause asks for one ad. Its argument 2 is logged as
		// passed, just as OnFullAds(3) logs 3 in the next test.
		Assert.Equal(new[] { "Show_FullScreen_Ads(2)" }, Requests(mark, "Show_FullScreen_Ads"));
		play.Do("click ResumeButton", "wait 6", "click PauseButton", "wait 1");
		// The count still runs from the same mark, so 2 means the last pause added one request to
		// the first.
		Assert.Equal(2, Requests(mark, "Show_FullScreen_Ads").Count);
	}

	[Fact]
	public void NetworkGamesAskForNoInterstitials() {
		// Waiting 20 s first means the game sub-type is the only thing that can hold the requests
		// back.
		new Play().Do("wait 20");
		GameManager.instance.Game.gameSubType = GameSubType.WiFi;
		GameManager.instance.OnFullAds(3);
		GameManager.instance.Game.gameSubType = GameSubType.BlueTooth;
		GameManager.instance.OnFullAds(3);
		// WiFi and BlueTooth games ask for nothing, even after Engine.Run gives a delayed request
		// 1 s to appear.
		Engine.Run(1f);
		Assert.Empty(Requests(0, "Show_FullScreen_Ads"));

		GameManager.instance.Game.gameSubType = GameSubType.Exhibition;
		GameManager.instance.OnFullAds(3);
		Engine.Run(1f);
		// Requests(0) counts from launch, so this single entry shows that only the Exhibition call
		// asked, with its argument 3.
		Assert.Equal(new[] { "Show_FullScreen_Ads(3)" }, Requests(0, "Show_FullScreen_Ads"));
	}

	[Fact]
	public void ReturningFromPauseShowsAnAdWhileBackgroundAdsAreOn() {
		// Background ads go on after the sign-in and off when a game starts.
		Play play = new Play().Do("wait 20", "pause", "resume");
		// An app pause and resume after 20 s asks for one interstitial with no argument.
		Assert.Equal(new[] { "Show_FullScreen_Ads()" }, Requests(0, "Show_FullScreen_Ads"));

		Practice(play).Do("click 1", "wait 20");
		int mark = Engine.Log.Count;
		play.Do("pause", "resume");
		// With a Practice game running, the same pause and resume asks for nothing.
		Assert.Empty(Requests(mark, "Show_FullScreen_Ads"));
		play.Do("click PauseButton", "wait 1");
		// The in-game PauseButton still asks for an ad, exactly one since the mark.
		Assert.Single(Requests(mark, "Show_FullScreen_Ads"));
	}

	[Fact]
	public void MicOnOffOnlyInTheFreeWithAlphonsoBuild() {
		Play play = new Play();
		// The build type is set on the live handler before Settings opens. The second Play below
		// does not set it, and it shows no mic buttons and no OptText.
		Handler().BuildType = eEXTERNAL_Build_Type.FreeWithAlphonso;
		play.Do("wait 3", "click CloseButton", "click Setting", "wait 2");
		Assert.Contains("button MicBtnOn", play.Show());
		Assert.DoesNotContain("button MicBtnOff", play.Show());
		Assert.Contains("text OptText", play.Show());

		// Each click flips IsMicOn and swaps which of the two buttons is shown. Only one of them
		// is shown at a time.
		play.Do("click MicBtnOn", "wait 1");
		Assert.True(Handler().IsMicOn);
		Assert.Contains("button MicBtnOff", play.Show());
		Assert.DoesNotContain("button MicBtnOn", play.Show());
		play.Do("click MicBtnOff", "wait 1");
		Assert.False(Handler().IsMicOn);
		// Each toggle reports its new state in click order: 1 after turning on, then 0 after
		// turning off.
		Assert.Equal(new[] { "MicStatus(1)", "MicStatus(0)" }, Requests(0, "MicStatus"));
		Assert.Contains("button MicBtnOn", play.Show());

		play = new Play().Do("wait 3", "click CloseButton", "click Setting", "wait 2");
		Assert.DoesNotContain("button MicBtn", play.Show());
		Assert.DoesNotContain("text OptText", play.Show());
	}

	[Fact]
	public void CoinVideosPayFiftyOnlyWhenWatched() {
		Play play = new Play().Do("wait 3", "click CloseButton");
		int coins = GameManager.instance.Coins;
		// Both coin buttons ask for a video. With no video answer set, neither view pays coins.
		play.Do("click SinglePlayer", "wait 2", "click VideoButtonForCoins", "wait 1", "key Escape", "wait 2",
			"click MultiPlayer", "wait 2", "click VideoButtonForCoins", "wait 1", "key Escape", "wait 2");
		Assert.Equal(2, Requests(0, "Show_Video_Ads").Count);
		Assert.Equal(coins, GameManager.instance.Coins);

		// The video now answers "true", so each of the next two views pays 50: coins + 50, then
		// coins + 100.
		JarClass.SetVideoAnswer("true");
		play.Do("click SinglePlayer", "wait 2", "click VideoButtonForCoins", "wait 1", "key Escape", "wait 2");
		Assert.Equal(coins + 50, GameManager.instance.Coins);
		play.Do("click MultiPlayer", "wait 2", "click VideoButtonForCoins", "wait 1", "key Escape", "wait 2");
		Assert.Equal(coins + 100, GameManager.instance.Coins);
	}

	[Fact]
	public void AnalyticsScreensAndEventsFollowThePlayer() {
		Play play = new Play().Do("wait 3", "click CloseButton", "click SinglePlayer", "wait 2", "click Tournament", "wait 2", "click Challange1Button", "wait 2",
			"key Escape", "wait 2", "click YesButton", "wait 2", "click SinglePlayer", "wait 2", "click Practice", "wait 2");
		Start(play).Do("click PauseButton", "wait 2", "click RestartButton", "wait 2");
		// Each screen reports itself as it opens. Leaving the tournament with Escape and Yes leads
		// back to SinglePlayer, and Restart from pause reports Practice and BallSelection again.
		Assert.Equal(new[] { "SinglePlayer", "Tournament", "BallSelection", "SinglePlayer", "Practice", "BallSelection", "Practice", "BallSelection" },
			Requests(0, "GoogleAnalyticsScreen").Select(r => r.Substring("GoogleAnalyticsScreen(".Length).TrimEnd(')')));
		// Events arrive in order: first and regular launch, the tournament entry and the practice
		// start, then two GamePlay successes, then the restart from pause.
		Assert.Equal(new[] { "Session_FirstGameLaunch_Success", "Session_GameLaunch_Success", "Tournament_AmateurEntered_Start",
			"SinglePlayer_Practice_Start", "Session_GamePlay_Success", "Session_GamePlay_Success", "SinglePlayer_Practice_RestartOnPause" },
			Requests(0, "GoogleAnalyticsEvent").Select(r => r.Substring("GoogleAnalyticsEvent(".Length).TrimEnd(')')));
	}

	/// <summary>
	/// Starts the game through the screens, then ends it as ten played frames would: the last
	/// running total, then the game over event.
	/// </summary>
	static Play GameOver(string[] start, int total) {
		// The start route must end on the ball selection, because Start clicks the balls there.
		// Clicking 1 then takes the first ball.
		Play play = Start(new Play().Do(start)).Do("click 1", "wait 1");
		AddPlayer player = GameManager.instance.Players[0];
		for (int frame = 1; frame <= player.maxFrames; frame++) {
			// Adds one running total per frame, rising to the full total at the last frame. With
			// maxFrames 10 and total 87, frame 5 gives 87 * 5 / 10 = 43 in integer division, and
			// frame 10 gives 87.
			player.finalTotalScoreList.Add((total * frame / player.maxFrames).ToString());
		}
		EventManager.instance.GameOverTrigger();
		return play.Do("wait 2");
	}

	[Fact]
	public void GameOverSendsTheScoreAndAWonTournamentItsAchievement() {
		Play play = GameOver(new[] { "wait 3", "click CloseButton", "click SinglePlayer", "wait 2", "click Exhibition", "wait 2" }, 87);
		Assert.Equal("GameOverSinglePlayerScreen", play.Screens()[0]);
		Assert.Equal(new[] { "Send_Score(87)" }, Requests(0, "Send_Score"));
		// An Exhibition game over also asks once to rate the app.
		Assert.Equal(new[] { "RateApplication()" }, Requests(0, "RateApplication"));
		Assert.Single(Requests(0, "GoogleAnalyticsEvent"), r => r.Contains("SinglePlayer_ExhibitionGameOver_GameOver"));

		string[] tournament = { "wait 3", "click CloseButton", "click SinglePlayer", "wait 2", "click Tournament", "wait 2", "click Challange1Button", "wait 2" };
		// A new Play starts a fresh log, so Requests(0) below sees only this game's score and not
		// the earlier 87.
		play = GameOver(tournament, 99);
		Assert.Equal("TrophyScreen", play.Screens()[0]);
		Assert.Equal(new[] { "Send_Score(99)" }, Requests(0, "Send_Score"));
		// A score of 99 still opens the trophy screen, but it sends no achievement and logs the
		// tournament as failed.
		Assert.Empty(Requests(0, "Send_Achievement"));
		Assert.Single(Requests(0, "GoogleAnalyticsEvent"), r => r.Contains("Tournament_AmateurGameOver_Failed"));

		play = GameOver(tournament, 100);
		// A score of 100 sends achievement 1 where 99 did not.
		Assert.Equal(new[] { "Send_Achievement(1)" }, Requests(0, "Send_Achievement"));
		Assert.Single(Requests(0, "GoogleAnalyticsEvent"), r => r.Contains("Tournament_AmateurGameOver_Achieved"));
	}

	[Fact]
	public void RecordsAskForAchievementsAndLeaderboards() {
		Play play = new Play().Do("wait 3", "click CloseButton");
		int mark = Engine.Log.Count;
		play.Do("click Records", "wait 2", "click AchievementButton", "click GlobalScoreButton", "click LocalScoreButton", "wait 2");
		// Banner requests are filtered out. The Achievement and Global buttons each ask the phone
		// first and log their event after it. The Local button only logs its event.
		Assert.Equal(new[] { "GoogleAnalyticsScreen(Records)", "Show_Achievement()", "GoogleAnalyticsEvent(Social_Achievements)",
			"Show_Score()", "GoogleAnalyticsEvent(Social_LeaderBoard_GameCentre)", "GoogleAnalyticsEvent(Social_LeaderBoard_Local)" },
			Requests(mark).Where(r => !r.Contains("Banner")));
		Assert.Equal("LocalRecordScreen", play.Screens()[0]);
	}

	[Fact]
	public void ReplayAsksToRecordThenEachThrowIsRecordedAndPlayedBack() {
		Play play = Practice(new Play()).Do("click 1", "wait 3");
		InputControl control = GameManager.instance.GetComponent<InputControl>();
		play.Do("click Replay", "wait 1");
		Assert.Contains("RecorderConfirmationScreen", play.Screens());
		// Replay first asks whether to record, and input stays off while that question is open.
		Assert.False(control.enabled);
		play.Do("click NoButton", "wait 1");
		Assert.DoesNotContain("RecorderConfirmationScreen", play.Screens());
		Assert.True(control.enabled);
		// Answering No leaves Recorder at 0 and gives input back.
		Assert.Equal(0, EventManager.instance.DataStorage("Recorder", 0, true));

		play.Do("click Replay", "wait 1", "click YesButton", "wait 1");
		Assert.True(control.enabled);
		Assert.Equal(1, EventManager.instance.DataStorage("Recorder", 0, true));
		// Two Replay clicks so far, and two VideoShare events.
		Assert.Equal(2, Requests(0, "GoogleAnalyticsEvent").Count(r => r.Contains("Social_VideoShare_EveryPlay")));
		// Answering Yes sets Recorder to 1, but no recording starts until a throw.
		Assert.Equal(0, play.Count("Everyplay: recording"));

		// The drag throws the ball and starts recording 1. The knock and the 10 s wait end the
		// throw, and the recording stops.
		play.Do("drag Ball 0 300");
		Assert.Equal(1, play.Count("Everyplay: recording 1 started"));
		play.Do("wait 4", "knock 1 2 3", "wait 10");
		Assert.Equal(1, play.Count("Everyplay: recording 1 stopped"));
		// With Recorder on, Replay plays the recording back without asking again.
		play.Do("click 1", "wait 3", "click Replay", "wait 1");
		Assert.Equal(1, play.Count("Everyplay: playing back recording 1"));
		Assert.DoesNotContain("RecorderConfirmationScreen", play.Screens());
	}
}
