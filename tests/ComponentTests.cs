using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Sound, camera and the small components, each as the GamePlay scene places it.
/// </summary>
public class ComponentTests {
	#region Helpers

	/// <summary>The game after launch, the daily bonus panel closed, on the home screen.</summary>
	static Play Home(string prefs = null) {
		return new Play(prefs).Do("wait 3", "click CloseButton");
	}

	/// <summary>Practice with the three open balls, from Play up to the tutorial overlay.</summary>
	static Play Practice() {
		return Home().Do("click SinglePlayer", "wait 2", "click Practice", "wait 1",
			"click BallCover 1", "click BallCover 2", "click BallCover 3", "click PlayButton");
	}

	static GameObject Live<T>() where T : Component {
		return Engine.LiveObjects().FirstOrDefault(go => go != null && go.GetComponent<T>() != null);
	}

	static int LiveCount<T>() where T : Component {
		return Engine.LiveObjects().Count(go => go != null && go.GetComponent<T>() != null);
	}

	static Vector2 Offset(string name) {
		return GameObject.Find(name).GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
	}

	#endregion

	#region SoundManager

	[Fact]
	public void MenuMusicLoopsAndVolumesAreStoredThenApplied() {
		Play first = Home();
		SoundManager sound = SoundManager.instance;
		Assert.Equal("UIMusic", sound.bgMusicController.clip.name);
		Assert.True(sound.bgMusicController.loop && sound.bgMusicController.isPlaying);

		// As the settings sliders do: true stores only, false applies only.
		float before = sound.bgMusicController.volume;
		sound.BGVolume = 0.3f;
		sound.FXVolume = 0.6f;
		sound.UpdateVolume(true);
		Assert.Equal(before, sound.bgMusicController.volume);
		sound.UpdateVolume(false);
		Assert.Equal(0.3f, sound.bgMusicController.volume);
		first.Do("quit");

		Play second = Home(first.Prefs);
		sound = SoundManager.instance;
		Assert.Equal("UIMusic", sound.bgMusicController.clip.name);
		Assert.True(sound.bgMusicController.loop && sound.bgMusicController.isPlaying);
		Assert.Equal(0.3f, sound.bgMusicController.volume);
		Assert.Equal(0.6f, sound.ballSoundController.volume);
		Assert.Equal(0.6f, sound.audienceEffectController.volume);
		Assert.Equal(0.3f, sound.cleanerSoundController.volume);
		second.Do("click Setting");
		AudioSource effects = sound.GetComponent<AudioSource>();
		Assert.Equal("Click", effects.oneShotClip.name);
		Assert.Equal(0.6f, effects.oneShotVolume);
	}

	[Fact]
	public void GameMusicStartsAtTheFirstClipAndNeverRepeatsTheOneJustPlayed() {
		Play play = Practice();
		SoundManager sound = SoundManager.instance;
		Assert.Equal("GamePlay1", sound.bgMusicController.clip.name);
		string last = "GamePlay1";
		for (int i = 0; i < 2; i++) {
			// Each clip plays for its own length (60, 75 or 90 s) before the next one starts.
			play.Do("wait " + (sound.bgMusicController.clip.length - 1f));
			Assert.Equal(last, sound.bgMusicController.clip.name);
			play.Do("wait 1.5");
			Assert.NotEqual(last, sound.bgMusicController.clip.name);
			Assert.True(sound.bgMusicController.isPlaying);
			last = sound.bgMusicController.clip.name;
		}

		// Back to the menus: the menu music again.
		play.Do("click PauseButton", "wait 1", "click MenuButton", "wait 2");
		Assert.Contains("HomeScreen", play.Screens());
		Assert.Equal("UIMusic", sound.bgMusicController.clip.name);
	}

	[Fact]
	public void AShotPlaysLaunchThenRollThenFallThenTheCleanerOnce() {
		Play play = Practice().Do("wait 3", "click 1", "wait 1", "drag Ball 0 250");
		SoundManager sound = SoundManager.instance;
		AudioSource ball = sound.ballSoundController, cleaner = sound.cleanerSoundController;
		Assert.Equal("BallLaunch", ball.clip.name);
		Assert.False(ball.loop);
		play.Do("wait 0.6");
		Assert.Equal("BallRoll", ball.clip.name);
		Assert.True(ball.loop);
		play.Do("wait 1.5");
		Assert.Equal("BallFall", ball.clip.name);
		Assert.False(ball.isPlaying && ball.loop);

		// The pinsetter sweeps at half the effects volume; a second call within the clip is
		// ignored, so the sound ends one clip length after it began.
		play.Do("wait 2");
		Assert.Equal("Cleaner", cleaner.clip.name);
		Assert.Equal(sound.FXVolume / 2, cleaner.volume);
		Assert.True(cleaner.isPlaying);
		sound.CleanerSound();
		play.Do("wait " + sound.cleanerSound.length);
		Assert.False(cleaner.isPlaying);
	}

	[Fact]
	public void ABallSwipedIntoTheGutterEarlyPlaysTheGutterAndTheCrowdGiggles() {
		// Two long swipes to the right while the ball rolls push it over the lane's edge before z 8.
		Play play = Practice().Do("wait 3", "click 1", "wait 1", "drag Ball 0 250", "drag Ball 4000 0", "drag Ball 4000 0");
		SoundManager sound = SoundManager.instance;
		for (int i = 0; i < 60 && sound.audienceEffectController.clip == null; i++) {
			play.Do("wait 0.05");
		}
		Assert.Equal("CrowdGiggle", sound.audienceEffectController.clip.name);
		Assert.Equal("BallGutter", sound.ballSoundController.clip.name);
		Assert.True(sound.ballSoundController.isPlaying);
	}

	[Fact]
	public void AStrikeCheersTheCrowdAndTheLedBoardBlinksTheStrikeRow() {
		Play play = Practice().Do("wait 3", "click 1", "wait 1", "drag Ball 0 250", "wait 0.6");
		LedController led = GameManager.instance.displayBoard;
		// Every pin falls before the ball reaches the pit.
		play.Do("knock 1 2 3 4 5 6 7 8 9 10", "wait 2.5");
		Assert.Equal("CrowdStrike", SoundManager.instance.audienceEffectController.clip.name);
		Assert.Equal(led.strikeOffset, led.currentOffset);
		// Every 1.5 s the board switches between the strike row and none.
		float[] seen = new float[4];
		for (int i = 0; i < seen.Length; i++) {
			play.Do("wait 1.5");
			seen[i] = led.mat.GetTextureOffset("_MainTex").y;
		}
		Assert.Equal(2, seen.Distinct().Count());
		Assert.Contains(led.strikeOffset, seen);
		Assert.Contains(led.noneOffset, seen);
		Assert.NotEqual(seen[0], seen[1]);
		Assert.Equal(seen[0], seen[2]);
	}

	#endregion

	#region CameraController

	[Fact]
	public void MenuCameraOrbitsTheLane() {
		Play play = Home();
		Transform cam = GameManager.instance.mainCamera.transform;
		Vector3 a = cam.position;
		play.Do("wait 2");
		Vector3 b = cam.position;
		Vector3 centre = new Vector3(0f, 0.7f, 0f);
		Assert.Equal(5f, (a - centre).magnitude, 3);
		Assert.Equal(5f, (b - centre).magnitude, 3);
		// 7 degrees a second around the centre, looking down the lane.
		Assert.Equal(14f, Vector3.Angle(a - centre, b - centre), 0);
		Assert.Equal(0f, Vector3.Angle(cam.forward, new Vector3(0f, 0.2f, 10f) - b), 2);
	}

	[Fact]
	public void CameraGlidesToTheBallSelectionPointThenOpensSelectBallAndAClickSkips() {
		Play play = Practice().Do("wait 0.5");
		Transform cam = GameManager.instance.mainCamera.transform;
		Transform point = GameManager.instance.ballSelectionPoint;
		Assert.True((cam.position - point.position).magnitude > 1f);
		Assert.DoesNotContain("SelectBallScreen", play.Screens());
		play.Do("wait 3");
		Assert.Equal(point.position, cam.position);
		Assert.Equal(0f, Quaternion.Angle(point.rotation, cam.rotation), 2);
		Assert.Equal(new[] { "SelectBallScreen" }, play.Screens());
		Assert.False(cam.GetComponent<CameraController>().enabled);

		play = Practice().Do("wait 0.2", "click TouchTutorial");
		cam = GameManager.instance.mainCamera.transform;
		Assert.Equal(point.position, cam.position);
		play.Do("wait 0.6");
		Assert.Equal(new[] { "SelectBallScreen" }, play.Screens());
	}

	#endregion

	#region Small components

	[Fact]
	public void CrowdSpriteSheetStepsByTime() {
		Play play = Home();
		float x = Offset("Crowd").x;
		play.Do("wait 0.5");
		// 10 whole frames a second over 24 columns of one row.
		Assert.Equal(Mathf.Floor(Time.time * 10f) % 24f / 24f, Offset("Crowd").x, 3);
		Assert.Equal(0f, Offset("Crowd").y);
		Assert.NotEqual(x, Offset("Crowd").x);
	}

	[Fact]
	public void BallSelectionInfoBarSlidesInStaysSlidesOutAndComesBack() {
		Play play = Home().Do("click SinglePlayer", "wait 2", "click Practice", "wait 0.5");
		Assert.Equal(0, LiveCount<BallInfoBar>());
		play.Do("wait 2");
		GameObject bar = Live<BallInfoBar>();
		BallInfoBar info = bar.GetComponent<BallInfoBar>();
		float start = bar.transform.position.x;
		Assert.True(start > info._Staypos.x);
		play.Do("wait 2");
		Assert.Equal(info._Staypos.x, bar.transform.position.x);
		play.Do("wait 2");
		Assert.True(bar.transform.position.x < info._Staypos.x);
		play.Do("wait 2.5");
		Assert.True(bar == null);
		Assert.Equal(0, LiveCount<BallInfoBar>());
		// The next six-second check after it is gone builds a new one.
		play.Do("wait 6");
		Assert.Equal(1, LiveCount<BallInfoBar>());
	}

	// Nothing in the game calls GameManager.BallSpinInfo; these tests call it to make the swipe hint.

	[Fact]
	public void SwipeHintHandSwingsBackAndForth() {
		Play play = Home();
		GameManager.instance.BallSpinInfo();
		Transform hand = Live<Handrotation>().transform;
		bool forth = false, back = false;
		for (int i = 0; i < 28; i++) {
			play.Do("wait 0.1");
			float z = hand.eulerAngles.z;
			forth |= z > 45f && z < 60f;
			back |= forth && z > 290f && z < 315f;
		}
		Assert.True(forth && back);
	}

	[Fact]
	public void SwipeHintArrowMovesAndTapPulses() {
		Play play = Home();
		GameManager.instance.BallSpinInfo();
		ControlIndicator[] indicators = Engine.LiveObjects().Where(go => go != null && go.GetComponent<ControlIndicator>() != null)
			.Select(go => go.GetComponent<ControlIndicator>()).ToArray();
		Transform arrow = indicators.First(c => c._IndicationType == IndicationType.Swipe).transform;
		ControlIndicator tap = indicators.First(c => c._IndicationType == IndicationType.Tap);
		float arrowMax = 0f, tapMin = 1f;
		bool arrowBack = false, tapBack = false;
		for (int i = 0; i < 75; i++) {
			Engine.Step();
			float x = arrow.localPosition.x, s = tap.transform.localScale.x;
			arrowBack |= arrowMax == 50f && x < 45f;
			arrowMax = Mathf.Max(arrowMax, x);
			tapBack |= tapMin <= tap.minvalue && s > 0.95f;
			tapMin = Mathf.Min(tapMin, s);
		}
		Assert.Equal(50f, arrowMax);
		Assert.True(arrowBack);
		Assert.Equal(tap.minvalue, tapMin, 3);
		Assert.True(tapBack);
	}

	[Fact]
	public void SelfDestructorRemovesTheHintAfterItsTime() {
		Play play = Home();
		GameManager.instance.BallSpinInfo();
		GameObject hint = Live<SelfDestructor>();
		play.Do("wait 2.9");
		Assert.False(hint == null);
		play.Do("wait 0.2");
		Assert.True(hint == null);
	}

	static void ClickAt(Vector3 point) {
		Engine.SetMouse(point, true);
		Engine.Step();
		Engine.SetMouse(point, false);
		Engine.Step();
	}

	[Fact]
	public void GuiManagerStartButtonStartsTheGameAndHidesUntilStartGui() {
		// Back home from a game, so the players are set.
		Play play = Practice().Do("wait 3", "click PauseButton", "wait 1", "click MenuButton", "wait 2");
		GUIManager gui = Play.Find<GUIManager>("GUIManager");
		Transform cam = GameManager.instance.mainCamera.transform;
		Vector3 centre = new Vector3(0f, 0.7f, 0f);
		// The 100 px button's centre; IMGUI counts from the top, the mouse from the bottom.
		Vector3 button = new Vector3(Screen.width / 2f - 50f, Screen.height / 2f + 50f, 0f);

		// Hidden: the click does nothing, the camera keeps orbiting over the home screen.
		float radius = (cam.position - centre).magnitude;
		ClickAt(button);
		play.Do("wait 0.5");
		Assert.Equal(radius, (cam.position - centre).magnitude, 3);
		Assert.Equal(new[] { "HomeScreen" }, play.Screens());

		gui.StartGUI();
		ClickAt(button);
		Assert.False(gui.enabled);
		play.Do("wait 3");
		Assert.Equal(GameManager.instance.ballSelectionPoint.position, cam.position);
		Assert.Equal(new[] { "SelectBallScreen" }, play.Screens());
	}

	#endregion
}
