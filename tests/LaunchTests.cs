/*
 * Boots the game from empty stored data, then a second time from the first run's prefs file. The
 * tests check the launch requests and the first-launch event, and that values stored before
 * quitting are read back.
 */
using Xunit;

public class LaunchTests {
	[Fact]
	public void FirstLaunchSendsItsRequestsAndOpensHome() {
		Play play = new Play().Do("wait 3");
		Assert.Equal(1, play.Count("GoogleAnalyticsEvent(Session_FirstGameLaunch_Success)"));
		Assert.Equal(1, play.Count("GoogleAnalyticsEvent(Session_GameLaunch_Success)"));
		Assert.Equal(1, play.Count("InitExternalSDK("));
		Assert.Equal(1, play.Count("Initialize("));
		Assert.Equal(1, play.Count("SignIn("));
		Assert.Contains("HomeScreen", play.Screens());
		Assert.Contains("button SinglePlayer", play.Show());
	}

	[Fact]
	public void SecondLaunchReadsWhatTheFirstStored() {
		Play first = new Play().Do("wait 3");
		GameManager.instance.Coins = 777;
		EventManager.instance.DataStorage("Trophy2", "T");
		GameManager.instance.balls[4].isLocked = false;
		EventManager.instance.DataStorage("MusicVolume", 0.25f, false);
		first.Do("quit");
		// Passing first.Prefs makes the second boot read the file that the first run wrote on
		// quit, so the second launch logs no first-launch event.
		Play second = new Play(first.Prefs).Do("wait 3");
		Assert.Equal(0, second.Count("Session_FirstGameLaunch_Success"));
		Assert.Equal(1, second.Count("Session_GameLaunch_Success"));
		Assert.Equal(777, GameManager.instance.Coins);
		// Only the tournament stored under "Trophy2", tournaments[2], comes back achieved.
		// tournaments[1] stays not achieved.
		Assert.True(GameManager.instance.tournaments[2].isAchived);
		Assert.False(GameManager.instance.tournaments[1].isAchived);
		Assert.False(GameManager.instance.balls[4].isLocked);
		Assert.True(GameManager.instance.balls[5].isLocked);
		Assert.Equal(0.25f, SoundManager.instance.bgMusicController.volume);
		Assert.Contains("HomeScreen", second.Screens());
	}
}
