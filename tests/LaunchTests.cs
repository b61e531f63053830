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
		first.Do("quit");
		Play second = new Play(first.Prefs).Do("wait 3");
		Assert.Equal(0, second.Count("Session_FirstGameLaunch_Success"));
		Assert.Equal(1, second.Count("Session_GameLaunch_Success"));
		Assert.Equal(777, GameManager.instance.Coins);
		Assert.Contains("HomeScreen", second.Screens());
	}
}
