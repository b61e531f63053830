using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// WiFi and Bluetooth games: this device plays through the host's commands, the other device
/// through `peer` (its messages to MultiplayerCommunicator).
/// </summary>
public class MultiplayerTests {
	const string AllPins = "1 2 3 4 5 6 7 8 9 10";

	#region Helpers

	/// <summary>Home, Multiplayer, then the Wi-Fi or Bluetooth button.</summary>
	static Play Open(string button) {
		return new Play().Do("wait 3", "click CloseButton", "click MultiPlayer", "wait 2", "click " + button, "wait 1");
	}

	/// <summary>Opens a game the other device answers; the ball selection is open.</summary>
	static Play Connect(string button = "Wi-Fi") {
		return Open(button).Do("peer Receiver true", "wait 1");
	}

	/// <summary>Three balls and Play.</summary>
	static Play PickBalls(Play play) {
		return play.Do("click BallCover 1", "click BallCover 2", "click BallCover 3", "click PlayButton");
	}

	/// <summary>Three balls and Play, then the first ball from the ball return.</summary>
	static Play Start(Play play) {
		return PickBalls(play).Do("wait 4", "click 1");
	}

	/// <summary>Waits for the ball to lie ready on the lane.</summary>
	static void Ready(Play play) {
		WaitUntil(play, () => Control.enabled && Control.inputState == InputState.Idle);
	}

	/// <summary>Throws the ball once it is ready and tips those pins.</summary>
	static void Throw(Play play, string pins) {
		Ready(play);
		play.Do("drag Ball 0 300");
		if (pins.Length > 0) {
			play.Do("knock " + pins);
		}
	}

	static InputControl Control {
		get { return InputControl.GetInstance(); }
	}

	static void WaitUntil(Play play, System.Func<bool> done) {
		for (int i = 0; i < 120 && !done(); i++) {
			play.Do("wait 0.25");
		}
		Assert.True(done());
	}

	/// <summary>The other device's shots.</summary>
	static void Peer(Play play, params int[] shots) {
		foreach (int shot in shots) {
			play.Do("peer DataReceiver " + shot);
		}
	}

	static AddPlayer Other {
		get { return GameManager.instance.Players[1]; }
	}

	static bool IsShown(string objectName) {
		GameObject go = GameObject.Find(objectName);
		return go != null && go.activeInHierarchy;
	}

	#endregion Helpers

	[Fact]
	public void WiFiAndBluetoothStartTheSessionAndTrueOpensTheBallSelection() {
		Play play = Open("Wi-Fi");
		Assert.Equal(1, play.Count("JarClass: startMultiPlayer(1)"));
		Assert.Equal(GameSubType.WiFi, GameManager.instance.Game.gameSubType);
		play.Do("peer Receiver true", "wait 1");
		Assert.Equal(2, GameManager.instance.Players.Count);
		Assert.All(GameManager.instance.Players, p => { Assert.Equal(1, p.frame); Assert.Empty(p.frames); });
		Assert.Equal("BallSelection", play.Screens()[0]);

		play = Open("Bluetooth");
		Assert.Equal(1, play.Count("JarClass: startMultiPlayer(2)"));
		Assert.Equal(GameSubType.BlueTooth, GameManager.instance.Game.gameSubType);
		play.Do("peer Receiver true", "wait 1");
		Assert.Equal("BallSelection", play.Screens()[0]);
	}

	[Fact]
	public void NoDeviceFoundLeavesTheMultiplayerScreenWithItsInput() {
		Play play = Open("Bluetooth").Do("wait 5");
		Assert.Equal(1, play.Count("JarClass: no device found"));
		Assert.Equal("MultiPlayerScreen", play.Screens()[0]);
		// The screen takes clicks again; any answer but true or false is only logged.
		play.Do("click Wi-Fi", "peer Receiver maybe", "wait 1");
		Assert.Equal(1, play.Count("JarClass: startMultiPlayer(1)"));
		Assert.Equal(1, play.Count("proper confirmation not receieved"));
		Assert.Equal("MultiPlayerScreen", play.Screens()[0]);
		play.Do("click BackButton", "wait 2");
		Assert.Equal("HomeScreen", play.Screens()[0]);
	}

	[Fact]
	public void PlaySendsTheLocalNameAndTheOtherNameArrives() {
		Play play = PickBalls(Connect("Bluetooth").Do("peer NameReceiver Robin"));
		// The name field holds 9 letters at the most.
		string name = SystemInfo.deviceName.Substring(0, System.Math.Min(9, SystemInfo.deviceName.Length));
		Assert.Equal(1, play.Count("JarClass: sendCurrentPlayerName(2, " + name + ")"));
		Assert.Equal(name, GameManager.instance.Players[0].playerName);
		Assert.Equal("Robin", Other.playerName);

		// No name came: the other player is P2.
		PickBalls(Connect());
		Assert.Equal(1, Engine.Log.Count(l => l.StartsWith("JarClass: sendCurrentPlayerName(1, ")));
		Assert.Equal("P2", Other.playerName);
	}

	[Fact]
	public void OwnShotsAreSentAndTheOthersAreScoredAndShown() {
		Play play = Start(Connect().Do("peer NameReceiver Robin"));
		Throw(play, "1 2 3");
		WaitUntil(play, () => play.Count("JarClass: sendShotScore(") > 0);
		Assert.Equal(1, play.Count("JarClass: sendShotScore(1, 3)"));

		Peer(play, 4);
		Assert.Equal("OtherPlayerDisplayScreen", play.Screens()[0]);
		Assert.Contains("text PlayerName: Rob", play.Show());
		Assert.Contains("text FrameNumber: 1", play.Show());
		Assert.Contains("text Shot1: 4", play.Show());
		Peer(play, 6);
		Assert.Equal(new[] { "4", "/" }, Other.frames[0].shotScoreToDisplay);
		Assert.Equal(2, Other.frame);

		// From the other's tenth frame on, its shots show on the last frame's popup.
		for (int f = 2; f <= 9; f++) {
			Peer(play, 3, 4);
		}
		Peer(play, 10);
		WaitUntil(play, () => play.Screens().Contains("OtherPlayerLastDisplayScreen"));
		Assert.Equal(10, Other.frame);
		Assert.Equal("69", Other.finalTotalScoreList.Last());
		// This device's own card is untouched.
		Assert.Equal(1, GameManager.instance.Players[0].frame);
	}

	[Fact]
	public void OnlyWholeShotsFromZeroToTenAreTaken() {
		Play play = Connect();
		Peer(play, 0);
		play.Do("peer DataReceiver 11", "peer DataReceiver -1", "peer DataReceiver 2.5", "peer DataReceiver x", "peer DataReceiver");
		Peer(play, 7);
		Assert.Equal(new[] { 0, 7 }, Other.frames[0].shotScore);
		Assert.Equal("7", Other.finalTotalScoreList[0]);
		Assert.Equal(2, Other.frame);
	}

	[Fact]
	public void BallSelectionTimerWarnsAndTimesTheSessionOut() {
		Play play = Connect();
		Assert.Contains("text Timer: ", play.Show());
		WaitUntil(play, () => play.Screens().Contains("WarningPopUpScreen"));
		Assert.Contains("text Timer: 5", play.Show());
		Assert.Equal(0, play.Count("JarClass: quitGameSession("));
		WaitUntil(play, () => play.Count("JarClass: quitGameSession(") > 0);
		Assert.Equal(1, play.Count("JarClass: quitGameSession(1, Time Out, The turn took too long.)"));
		play.Do("wait 2");
		Assert.Equal("HomeScreen", play.Screens()[0]);
	}

	[Fact]
	public void GamePlayTimerIsRefilledByAThrowThenTimesOut() {
		Play play = Start(Connect());
		Throw(play, AllPins);
		Ready(play);
		// The throw refilled the timer: a whole turn is left.
		Assert.Equal(InputState.Idle, Control.inputState);
		Assert.True(Control.controlTimer > 13f);
		Assert.Contains("text Timer: 14", play.Show());
		WaitUntil(play, () => play.Screens().Contains("WarningPopUpScreen"));
		Assert.True(Control.controlTimer < 6f);
		WaitUntil(play, () => play.Count("JarClass: quitGameSession(") > 0);
		Assert.Equal(1, play.Count("JarClass: quitGameSession(1, Time Out, The turn took too long.)"));
		play.Do("wait 2");
		Assert.Equal("HomeScreen", play.Screens()[0]);
		Assert.Empty(GameManager.instance.Players[0].frames);
	}

	[Fact]
	public void MenuFromPauseQuitsTheSessionWithTheForceQuitHeading() {
		Play play = Start(Connect());
		Throw(play, "1 2");
		Ready(play);
		play.Do("wait 1", "click PauseButton", "wait 1");
		Assert.Equal("Pause4MultiplayerScreen", play.Screens()[0]);
		// Restart is not offered in a game with another device.
		Assert.DoesNotContain("button RestartButton", play.Show());
		play.Do("click MenuButton", "wait 2");
		Assert.Equal(1, play.Count("JarClass: quitGameSession(1, Game Ended, The other player left the game.)"));
		Assert.Equal("HomeScreen", play.Screens()[0]);
		Assert.All(GameManager.instance.Players, p => Assert.Empty(p.frames));
	}

	[Fact]
	public void TheOtherDeviceLeavingResetsTheGameAndGoesHome() {
		Play play = Start(Connect("Bluetooth"));
		Throw(play, "1 2 3");
		Peer(play, 5);
		play.Do("peer ConnectionLost left", "wait 2");
		Assert.Equal("HomeScreen", play.Screens()[0]);
		Assert.All(GameManager.instance.Players, p => { Assert.Empty(p.frames); Assert.Equal(1, p.frame); });
		Assert.False(Control.enabled);
		// Home takes clicks: a new session starts.
		play.Do("click MultiPlayer", "wait 2", "click Wi-Fi", "peer Receiver true", "wait 1");
		Assert.Equal("BallSelection", play.Screens()[0]);
	}

	[Fact]
	public void AWholeGameWithAnotherDevice() {
		Play play = Start(Connect().Do("peer NameReceiver Robin"));
		// Each of this device's strikes is sent; the other's frames arrive between them.
		for (int f = 1; f <= 9; f++) {
			Throw(play, AllPins);
			Peer(play, 3, 4);
		}
		Throw(play, AllPins);
		Throw(play, AllPins);
		Throw(play, AllPins);
		WaitUntil(play, () => play.Screens().Contains("GameOverMultiPlayerScreen"));
		Assert.Equal(12, play.Count("JarClass: sendShotScore(1, 10)"));
		Assert.Equal(12, play.Count("JarClass: sendShotScore("));
		string card = play.Show();
		Assert.Contains("text PlayerName1: " + SystemInfo.deviceName.Substring(0, System.Math.Min(3, SystemInfo.deviceName.Length)), card);
		Assert.Contains("text PlayerName2: Rob", card);
		Assert.Contains("text 1_t_10: 300", card);
		Assert.Contains("text 2_t_9: 63", card);
		// No result until the other's tenth frame has come.
		Assert.False(IsShown("WinnerP1") || IsShown("WinnerP2") || IsShown("Tie"));

		Peer(play, 10, 10, 5);
		card = play.Show();
		Assert.Contains("text 2_10_1: X", card);
		Assert.Contains("text 2_t_10: 88", card);
		Assert.True(IsShown("WinnerP1"));
		Assert.False(IsShown("WinnerP2") || IsShown("Tie"));

		play.Do("wait 1", "click MiddleMenuButton", "wait 2");
		Assert.Equal(1, play.Count("JarClass: quitGameSession(1, Game Ended, The other player left the game.)"));
		Assert.Equal("HomeScreen", play.Screens()[0]);
	}

	/// <summary>The other's twelve strikes come before this device's game ends, or the last two after.</summary>
	[Theory]
	[InlineData(12)]
	[InlineData(10)]
	public void TheOtherFinishingFirstOrLastIsComparedWhenTheGameEnds(int strikesFirst) {
		Play play = Start(Connect("Bluetooth").Do("peer NameReceiver Robin"));
		Throw(play, AllPins);
		Peer(play, Enumerable.Repeat(10, strikesFirst).ToArray());
		WaitUntil(play, () => play.Screens().Contains("OtherPlayerLastDisplayScreen"));
		// Ten more strikes, then a gutter ball: 290.
		for (int b = 2; b <= 11; b++) {
			Throw(play, AllPins);
		}
		Throw(play, string.Empty);
		WaitUntil(play, () => play.Screens().Contains("GameOverMultiPlayerScreen"));
		Peer(play, Enumerable.Repeat(10, 12 - strikesFirst).ToArray());
		string card = play.Show();
		Assert.Contains("text 1_t_10: 290", card);
		Assert.Contains("text 2_t_10: 300", card);
		Assert.True(IsShown("WinnerP2"));
		Assert.False(IsShown("WinnerP1") || IsShown("Tie"));
		// The leaderboard gets the winner with the winner's score.
		Assert.Equal("Robin", PlayerPrefs.GetString("User1"));
		Assert.Equal("300", PlayerPrefs.GetString("User1Score"));
	}
}
