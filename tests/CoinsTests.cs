/*
 * Drives the game through scripted Play runs (waits, clicks, key presses, quits) and checks coins,
 * the daily bonus, ball unlocks and what PlayerPrefs keeps between runs. A later run is started
 * with new Play(earlier.Prefs), so the earlier run's stored prefs reach the next start. Assertions
 * read GameManager.instance and other singletons from whichever Play was started last. The helpers
 * at the end find the bonus handler, read its private bonus time by reflection, and move the
 * stored claim time back to stand for time passing.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own Play from scratch, except where it passes an earlier run's Prefs on to
/// act as a restart.
/// </summary>
public class CoinsTests {
	#region Daily bonus

	[Fact]
	public void FirstRunClaimsDayOneAndBuysABallThatTheSecondRunKeeps() {
		// With no stored prefs, a first launch opens the bonus panel by itself after the
		// three-second wait, with only day one claimable.
		Play first = new Play().Do("wait 3");
		Assert.True(Bonus().Panel.activeSelf);
		Assert.Equal(new[] { "Claim", "Locked", "Locked", "Locked", "Locked" }, Days());

		first.Do("click DayOneButton");
		Assert.Equal(100, GameManager.instance.Coins);
		Assert.Equal(new[] { "Claimed", "Locked", "Locked", "Locked", "Locked" }, Days());
		// This pins the stored form: day one, day two and days three to five each keep a different
		// status, although days two to five all read Locked on screen.
		Assert.Equal("[{\"Status\":1},{\"Status\":2},{\"Status\":3},{\"Status\":3},{\"Status\":3}]", PlayerPrefs.GetString("DailyBonusStatus"));

		// BallCover 4 picks the fourth ball, balls[3]; day one's 100 coins exactly meet its
		// 100-coin cost, so buying it leaves 0.
		first.Do("click CloseButton", "click Shop", "wait 2", "click BallCover 4", "wait 1");
		string shop = first.Show();
		Assert.Contains("text SelectedBallWeight: 9 lbs", shop);
		Assert.Contains("text SelectedBallCost: 100 Coins", shop);
		Assert.Contains("text AvailableTrials: 0", shop);
		Assert.Contains("text WatchedVideos: 0/3", shop);
		// The run quits here, so the next Play starts from the prefs this run saved.
		first.Do("click UnlockBallButton", "wait 1", "quit");
		Assert.Equal(0, GameManager.instance.Coins);
		Assert.False(GameManager.instance.balls[3].isLocked);

		// A second start from the same prefs still has 0 coins and the bought ball, while the
		// fifth ball, balls[4], stays locked.
		new Play(first.Prefs).Do("wait 3");
		Assert.Equal(0, GameManager.instance.Coins);
		Assert.False(GameManager.instance.balls[3].isLocked);
		Assert.True(GameManager.instance.balls[4].isLocked);
		// Day two waits for its day: the panel stays shut, and the home screen shows nothing to claim.
		Assert.False(Bonus().Panel.activeSelf);
		Assert.False(Play.Find<HomeScrenGUIItemsManager>("HomeScreen").dailyBonusIndicator.activeSelf);
		Assert.Equal(new[] { "Claimed", "Locked", "Locked", "Locked", "Locked" }, Days());
	}

	/// <summary>
	/// The bonus reads the clock (DateTime.Now) against the stored claim time, so moving the claim
	/// back is time passing.
	/// </summary>
	[Fact]
	public void NextDayOpensAfterBonusTimeAndProgressResetsAfterTwice() {
		Play play = new Play().Do("wait 3", "click DayOneButton");
		// The bonus time is in seconds, the same unit ClaimedAgo uses; every step below is set
		// relative to it.
		int day = BonusTime();

		// A minute short of one bonus time, day two stays locked.
		ClaimedAgo(day - 60);
		play.Do("wait 0.5");
		Assert.Equal("Locked", Days()[1]);

		// One second past one bonus time, day two turns claimable in the running game, without a
		// restart.
		ClaimedAgo(day + 1);
		play.Do("wait 0.5");
		Assert.Equal(new[] { "Claimed", "Claim", "Locked", "Locked", "Locked" }, Days());

		// A minute short of two bonus times, the unclaimed day two is still offered after a
		// restart, and the panel opens by itself.
		ClaimedAgo(2 * day - 60);
		play.Do("quit");
		new Play(play.Prefs).Do("wait 3");
		Assert.True(Bonus().Panel.activeSelf);
		Assert.Equal(new[] { "Claimed", "Claim", "Locked", "Locked", "Locked" }, Days());

		// A minute past two bonus times with day two unclaimed, progress falls back to day one and
		// the stored claim time is cleared to an empty string.
		ClaimedAgo(2 * day + 60);
		Engine.Run(0.5f);
		Assert.Equal(new[] { "Claim", "Locked", "Locked", "Locked", "Locked" }, Days());
		Assert.Equal(string.Empty, PlayerPrefs.GetString("DailyBonusLastActivateDate"));
	}

	[Fact]
	public void CloseOrEscapeClosesThePanelAndGivesInputBack() {
		// The panel a first run opens takes the clicks, not the home screen under it.
		Play play = new Play().Do("wait 3", "click SinglePlayer", "wait 2");
		// Clicking SinglePlayer while the panel is open leaves the home screen in place, so the
		// click went to the panel.
		Assert.Equal(new[] { "HomeScreen", "DailyBonusHandler" }, play.Screens());
		play.Do("click CloseButton");
		Assert.False(Bonus().Panel.activeSelf);

		play.Do("click DailyBonus");
		Assert.True(Bonus().Panel.activeSelf);
		// While the panel is up, the current screen's GUI items manager is disabled; that is how
		// the screen underneath loses input.
		Assert.False(GameManager.instance.screenManager.mcurGUIItemsManager.enabled);
		play.Do("key Escape", "wait 0.5");
		Assert.False(Bonus().Panel.activeSelf);
		Assert.True(GameManager.instance.screenManager.mcurGUIItemsManager.enabled);
		// The same Escape does not reach the home screen, which had no input when it was pressed.
		Assert.Null(GameObject.Find("QuitScreen(Clone)"));

		// Once the panel is closed, the home screen takes clicks again and opens the single player
		// screen.
		play.Do("click SinglePlayer", "wait 2");
		Assert.Contains("SinglePlayerScreen", play.Screens());
	}

	#endregion Daily bonus

	#region Shop

	[Fact]
	public void ShopPopUpsGiveInputBack() {
		// Closing the bonus panel without claiming leaves 0 coins for the whole test.
		Play play = new Play().Do("wait 3", "click CloseButton", "click Shop", "wait 2", "click BallCover 4", "wait 1");
		play.Do("click UnlockBallButton");
		// With 0 coins, the 100-coin fourth ball opens the insufficient-coins popup over the shop
		// and stays locked.
		Assert.Equal(new[] { "InsufficientCoinScreen", "ShopScreen" }, play.Screens());
		Assert.True(GameManager.instance.balls[3].isLocked);
		Assert.Equal(0, GameManager.instance.Coins);
		AssertInputBack(play, "ShopScreen");

		play.Do("click AvailCurrencyButton");
		Assert.Equal(new[] { "BuyCoinsScreen", "ShopScreen" }, play.Screens());
		AssertInputBack(play, "ShopScreen");

		// Ball six opens its own unlock popup, which takes input from the shop until NoButton
		// closes it.
		play.Do("click BallCover 6", "wait 1");
		Assert.Equal(new[] { "WanttoUnlockballpopup", "ShopScreen" }, play.Screens());
		Assert.False(GameManager.instance.screenManager.mcurGUIItemsManager.enabled);
		play.Do("click NoButton");
		AssertInputBack(play, "ShopScreen");
	}

	[Fact]
	public void ShopVideosPayOnlyOnTrue() {
		// BallCover 5 picks the fifth ball, which is balls[4].
		Play play = new Play().Do("wait 3", "click CloseButton", "click Shop", "wait 2", "click BallCover 5", "wait 1");
		BallsManager ball = GameManager.instance.balls[4];
		// Until the video answer is set to true, neither video button pays anything: coins,
		// watched count and trials all stay 0.
		play.Do("click VideoButtonForCoins", "wait 0.5", "click VideoButton", "wait 0.5");
		Assert.Equal(0, GameManager.instance.Coins);
		Assert.Equal(0, ball._VideoWatched);
		Assert.Equal(0, ball.ballavailability);

		// With a true answer, one coins video pays 50 coins, and the count is saved at once as a
		// string.
		JarClass.SetVideoAnswer("true");
		play.Do("click VideoButtonForCoins", "wait 0.5");
		Assert.Equal(50, GameManager.instance.Coins);
		Assert.Equal("50", PlayerPrefs.GetString("AvailCoins"));

		// Each unlock video adds 3 trials and one watched video; the third makes 3 of 3 and
		// unlocks the ball with 9 trials.
		play.Do("click VideoButton", "wait 0.5");
		Assert.Contains("text AvailableTrials: 3", play.Show());
		Assert.Contains("text WatchedVideos: 1/3", play.Show());
		play.Do("click VideoButton", "wait 0.5");
		Assert.True(ball.isLocked);
		play.Do("click VideoButton", "wait 0.5");
		Assert.False(ball.isLocked);
		Assert.Equal(9, ball.ballavailability);
		Assert.DoesNotContain("button UnlockBallButton", play.Show());

		// The unlock was saved at once: a next start, with no quit between, has it.
		new Play(play.Prefs).Do("wait 3");
		Assert.False(GameManager.instance.balls[4].isLocked);
	}

	[Fact]
	public void BallSixUnlocksThroughItsPopUpAndIsPaidForOnce() {
		// The coins are set directly so that ball six's price can be paid without the bonus.
		Play play = new Play().Do("wait 3", "click CloseButton", "click Shop", "wait 2");
		// The shop opens on ball 1, unlocked: nothing to unlock until a locked ball is picked.
		Assert.DoesNotContain("button UnlockBallButton", play.Show());
		GameManager.instance.Coins = 1000;

		// Ball six costs 200, so paying for it takes 1000 down to 800, and the fourth ball picked
		// just before stays locked.
		play.Do("click BallCover 4", "click BallCover 6", "wait 1");
		Assert.Contains("text BallCost: 200", play.Show());
		play.Do("click Unlock", "wait 1", "click OkButton", "wait 2");
		Assert.False(GameManager.instance.balls[5].isLocked);
		Assert.True(GameManager.instance.balls[3].isLocked);
		Assert.Equal(800, GameManager.instance.Coins);
		Assert.DoesNotContain("button UnlockBallButton", play.Show());

		// The unlock button is hidden for an unlocked ball, so this click charges nothing.
		play.Do("click UnlockBallButton", "wait 1");
		Assert.Equal(800, GameManager.instance.Coins);

		// Tapped again, the unlocked ball 6 is only picked: no popup sells it again.
		play.Do("click BallCover 6", "wait 1", "click Unlock", "wait 1");
		Assert.DoesNotContain("text BallCost", play.Show());
		Assert.Equal(800, GameManager.instance.Coins);
	}

	#endregion Shop

	#region Unlocking from ball selection

	[Fact]
	public void LockedBallUnlocksWithCoinsFromBallSelection() {
		// As on a fresh start, no shop has opened yet (an earlier test's would be left here).
		ShopGUIItemsManager._instance = null;
		// Claiming day one gives the 100 coins this test spends.
		Play play = new Play().Do("wait 3", "click DayOneButton", "click CloseButton",
			"click SinglePlayer", "wait 2", "click Exhibition", "wait 3");
		BallSelctionGUIItemManager page = BallSelctionGUIItemManager._Instance;

		// 100 coins do not buy the 150-coin fifth ball.
		play.Do("click BallCover 5", "wait 1", "click Unlock");
		// 100 coins are short of the fifth ball's 150, so it stays locked and the popup says so.
		Assert.Contains("text NotEnoughCoins: Not enough coins", play.Show());
		Assert.Equal(100, GameManager.instance.Coins);
		Assert.True(GameManager.instance.balls[4].isLocked);
		play.Do("click NoButton");
		AssertInputBack(play, "BallSelection");

		// They buy the fourth, with no shop open.
		play.Do("click BallCover 4", "wait 1", "click Unlock", "wait 1");
		// The fourth ball costs all 100 coins, and its lock icon on the page is hidden.
		Assert.Equal(0, GameManager.instance.Coins);
		Assert.False(GameManager.instance.balls[3].isLocked);
		Assert.False(page.locks[3].gameObject.activeSelf);
		// The unlocked popup opens over the unlock popup, and both sit above the ball selection.
		Assert.Equal(new[] { "UnlockedPopUP", "WanttoUnlockballpopup", "BallSelection" }, play.Screens());
		play.Do("click OkButton");
		AssertInputBack(play, "BallSelection");

		play.Do("click BallCover 4");
		// Once unlocked, the fourth ball can be selected, as index 3.
		Assert.Equal(new[] { 3 }, page.selectedBallIndexes.ToArray());
	}

	[Fact]
	public void BuildTypeChoosesTheUnlockPopUp() {
		Play play = new Play().Do("wait 3", "click CloseButton", "click SinglePlayer", "wait 2", "click Exhibition", "wait 3");
		// Free and FreeWithAlphonso builds offer the in-place unlock popup for a locked ball.
		foreach (eEXTERNAL_Build_Type build in new[] { eEXTERNAL_Build_Type.Free, eEXTERNAL_Build_Type.FreeWithAlphonso }) {
			ExternalInterfaceHandler.Instance.BuildType = build;
			play.Do("click BallCover 4", "wait 1");
			Assert.Equal(new[] { "WanttoUnlockballpopup", "BallSelection" }, play.Screens());
			play.Do("click NoButton");
			AssertInputBack(play, "BallSelection");
		}
		// Custom and Premium builds show a confirmation that leads to the shop instead.
		foreach (eEXTERNAL_Build_Type build in new[] { eEXTERNAL_Build_Type.Custom, eEXTERNAL_Build_Type.Premium }) {
			ExternalInterfaceHandler.Instance.BuildType = build;
			play.Do("click BallCover 4", "wait 1");
			Assert.Equal(new[] { "UnlockBallConfirmationScreen", "BallSelection" }, play.Screens());
			play.Do("click NoButton");
			AssertInputBack(play, "BallSelection");
		}

		// Yes goes to the shop, which returns to the ball selection.
		play.Do("click BallCover 4", "wait 1", "click YesButton", "wait 3");
		Assert.Equal(new[] { "ShopScreen" }, play.Screens());
		// Going to the shop this way logs exactly one analytics event naming where it came from.
		Assert.Equal(1, play.Count("GoogleAnalyticsEvent(ShopRedirect_BallSelection_Exhibition)"));
		play.Do("click BackButton", "wait 3");
		Assert.Equal(new[] { "BallSelection" }, play.Screens());
	}

	[Fact]
	public void RequiredVideosUnlockABallFromBallSelection() {
		Play play = new Play().Do("wait 3", "click CloseButton", "click SinglePlayer", "wait 2", "click Exhibition", "wait 3");
		BallsManager ball = GameManager.instance.balls[4];
		// Without a true answer, the fifth ball's video button counts no watched video.
		play.Do("click VideoAdsfive", "wait 1", "click VideoButton", "wait 0.5");
		Assert.Equal(0, ball._VideoWatched);

		JarClass.SetVideoAnswer("true");
		// A coins video pays 50 coins but does not count toward the ball's unlock.
		play.Do("click VideoButtonForCoins", "wait 0.5");
		Assert.Equal(50, GameManager.instance.Coins);
		Assert.Equal(0, ball._VideoWatched);
		// Two unlock videos give 2 watched and 6 trials, 3 for each; the ball stays locked until
		// the third.
		play.Do("click VideoButton", "wait 0.5", "click VideoButton", "wait 0.5");
		Assert.Equal(2, ball._VideoWatched);
		Assert.Equal(6, ball.ballavailability);
		Assert.True(ball.isLocked);
		Assert.Contains("text WatchedVideos: 2/3", play.Show());

		play.Do("click VideoButton", "wait 0.5");
		Assert.False(ball.isLocked);
		Assert.Contains("UnlockedPopUP", play.Screens());
		play.Do("click OkButton");
		AssertInputBack(play, "BallSelection");
	}

	#endregion Unlocking from ball selection

	#region Saving

	[Fact]
	public void PauseAndQuitSaveCoinsLocksAndTrials() {
		// Right after the claim, AvailCoins still reads "0": the coins are not yet written.
		Play first = new Play().Do("wait 3", "click DayOneButton", "click CloseButton");
		Assert.Equal("0", PlayerPrefs.GetString("AvailCoins"));
		// Pausing writes the coins, so a start from these prefs with no quit between finds 100.
		Engine.Pause(true);

		// The paused app is killed: the next start has what the pause saved.
		Play second = new Play(first.Prefs).Do("wait 3");
		Assert.Equal(100, GameManager.instance.Coins);
		Assert.True(GameManager.instance.balls[4].isLocked);
		// The third ball, balls[2], is open from the start, while the fifth is locked.
		Assert.False(GameManager.instance.balls[2].isLocked);

		JarClass.SetVideoAnswer("true");
		// One video is not saved yet under Ballavalabity4; the quit below writes its 3 trials.
		second.Do("click Shop", "wait 2", "click BallCover 5", "wait 1", "click VideoButton", "wait 0.5");
		Assert.Equal(0, PlayerPrefs.GetInt("Ballavalabity4"));
		second.Do("quit");

		new Play(first.Prefs).Do("wait 3");
		Assert.Equal(3, GameManager.instance.balls[4].ballavailability);
		Assert.True(GameManager.instance.balls[4].isLocked);
	}

	#endregion Saving

	#region Helpers

	static DailyBonusHandler Bonus() {
		// The daily bonus handler is taken from GameManager's reference to it, so it is found even
		// while the panel is hidden.
		return GameManager.instance._DailyBonusHandler.GetComponent<DailyBonusHandler>();
	}

	/// <summary>What each day's button says: Claim, Claimed or Locked.</summary>
	static string[] Days() {
		// The texts are read in day order, day one first.
		return Array.ConvertAll(Bonus()._ButtonText, t => t.text);
	}

	/// <summary>The scene's time between two days (TimedBonusHandler.BonusTime).</summary>
	static int BonusTime() {
		// The private field is looked up on TimedBonusHandler and read from the DailyBonusHandler
		// instance, so the handler must derive from TimedBonusHandler.
		return (int)typeof(TimedBonusHandler).GetField("BonusTime", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Bonus());
	}

	/// <summary>The last claim moved that many seconds back, as TimedBonusHandler stores it.</summary>
	static void ClaimedAgo(int seconds) {
		// For example, ClaimedAgo(60) stores a claim made one minute before now, written with the
		// default DateTime-to-string conversion.
		PlayerPrefs.SetString("DailyBonusLastActivateDate", Convert.ToString(DateTime.Now.AddSeconds(-seconds)));
	}

	/// <summary>The popups have closed and the screen takes clicks again.</summary>
	static void AssertInputBack(Play play, string screen) {
		// The wait gives closing popups time to close before the open screens and input are
		// checked.
		play.Do("wait 2");
		Assert.Equal(new[] { screen }, play.Screens());
		Assert.True(GameManager.instance.screenManager.mcurGUIItemsManager.enabled);
	}

	#endregion Helpers
}
