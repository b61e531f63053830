/*
 * Builds the GamePlay scene in code. Build makes each scene root through Root, which creates it
 * inactive and records it in mRoots. Build then adds and configures components and wires the
 * managers to one another. It passes the three screen managers to Screens.Build and only then
 * activates the roots in the order they were made, so the scripts wake after their fields are set.
 * The Parts methods build the ball list, the tournament tiers and the panels GameManager receives.
 * The Helpers methods make the colliders, materials, textures, sprites, clips and UI objects.
 * PitCushion, added to the pit, stops horizontal motion of loose bodies beyond the end of the
 * lane.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example {
	/// <summary>
	/// The "GamePlay" scene, as the Unity scene held it: the lane with its pins and balls, the
	/// cameras, the managers the scripts reach and the three screen managers with their screen
	/// templates. The lane runs along +z: the ball waits at z -6.5, the head pin stands at z 10,
	/// the pit is behind the deck from z 11.2. Missing art is a blank texture.
	/// </summary>
	public static class GamePlayScene {
		/// <summary>Height of a standing pin's origin (its collider's bottom on the deck).</summary>
		public const float PinHeight = 0.105f;
		/// <summary>Height of a pin's origin when it lies on the deck.</summary>
		public const float PinLyingHeight = 0.06f;
		/// <summary>Height of the ball's centre on the lane.</summary>
		public const float BallHeight = 0.11f;

		// The pins' spots, pin 1 (head pin) to pin 10, left to right as the bowler sees them.
		static readonly Vector3[] mPinSpots = {
			new Vector3(0f, PinHeight, 10f),
			new Vector3(-0.15f, PinHeight, 10.26f), new Vector3(0.15f, PinHeight, 10.26f),
			new Vector3(-0.3f, PinHeight, 10.52f), new Vector3(0f, PinHeight, 10.52f), new Vector3(0.3f, PinHeight, 10.52f),
			new Vector3(-0.45f, PinHeight, 10.78f), new Vector3(-0.15f, PinHeight, 10.78f),
			new Vector3(0.15f, PinHeight, 10.78f), new Vector3(0.45f, PinHeight, 10.78f)
		};

		/// <summary>
		/// Every root made by Root, in creation order. It is set only while Build runs and is null
		/// afterwards, so a Root call outside Build throws a NullReferenceException on the Add.
		/// </summary>
		static List<GameObject> mRoots;

		/// <summary>
		/// Creates a complete scene each time it is called. A second call builds a second full set
		/// of objects beside the first.
		/// </summary>
		public static void Build() {
			mRoots = new List<GameObject>();

			// Scene objects are built inactive and woken in the order below: EventManager first,
			// GameManager next (its Awake sets the instance the others use).
			GameObject eventManager = Root("EventManager");
			eventManager.AddComponent<EventManager>();

			GameObject gameObject = Root("GameManager");
			GameManager gameManager = gameObject.AddComponent<GameManager>();
			InputControl inputControl = gameObject.AddComponent<InputControl>();
			// InputControl shares GameManager's object but starts disabled; nothing in this method
			// enables it.
			inputControl.enabled = false;

			#region Lane, pins and balls

			GameObject lane = Root("Lane");
			// The box is 0.1 tall and centred at y -0.05, so the lane's top is y 0, the level pins
			// and ball rest on. Along z it spans 0.6 ± 10.6, from -10 to 11.2, which is where the
			// pit begins.
			lane.transform.position = new Vector3(0f, -0.05f, 0.6f);
			Box(lane, new Vector3(1.5f, 0.1f, 21.2f));
			// Both lane materials are made here, but only the reflecting one is applied. Both
			// materials and the MirrorReflection reach GameManager in the wiring below.
			Material laneWithReflection = NewMaterial("LaneWithReflection");
			Material laneWithoutReflection = NewMaterial("LaneWithoutReflection");
			lane.AddComponent<MeshRenderer>().sharedMaterial = laneWithReflection;
			MirrorReflection mirror = lane.AddComponent<MirrorReflection>();

			GameObject pit = Root("Pit");
			// The pit's top is -0.55 + 0.05 = -0.5, half a unit below the deck. It spans z 26 ±
			// 14.8, from 11.2 to 40.8, so it starts exactly where the lane ends.
			pit.transform.position = new Vector3(0f, -0.55f, 26f);
			Box(pit, new Vector3(2f, 0.1f, 29.6f));
			pit.AddComponent<PitCushion>();

			Material pinMaterial = NewMaterial("Pin");
			List<PinManager> pins = new List<PinManager>();
			// Index i holds pin i + 1 in both the PinManager list and this array. Both follow
			// mPinSpots order, so scripts can match them by index.
			Transform[] pinTransforms = new Transform[10];
			for (int i = 0; i < 10; i++) {
				GameObject pin = Root("Pin" + (i + 1));
				pin.transform.position = mPinSpots[i];
				BoxCollider collider = Box(pin, new Vector3(0.12f, 0.38f, 0.12f));
				// The collider is 0.38 tall with its centre 0.19 - 0.105 = 0.085 above the origin.
				// Its bottom is therefore at the origin minus 0.105, which puts it at world y 0 on
				// the deck, and its top at 0.38.
				collider.center = new Vector3(0f, 0.19f - PinHeight, 0f);
				Rigidbody body = pin.AddComponent<Rigidbody>();
				body.mass = 1.5f;
				// Kinematic and without gravity, the pins stay on their spots until another script
				// changes their bodies.
				body.isKinematic = true;
				body.useGravity = false;
				pin.AddComponent<MeshRenderer>().sharedMaterial = pinMaterial;
				PinManager entry = new PinManager();
				entry.pin = pin;
				entry.isActive = true;
				pins.Add(entry);
				pinTransforms[i] = pin.transform;
			}

			GameObject ball = Root("Ball");
			ball.tag = "ball";
			// The 0.22 box is centred at 0.11, so the ball's bottom touches the deck at y 0. At z
			// -6.5 it sits inside the drag limits given to InputControl below.
			ball.transform.position = new Vector3(0f, BallHeight, -6.5f);
			Box(ball, new Vector3(0.22f, 0.22f, 0.22f));
			Rigidbody ballBody = ball.AddComponent<Rigidbody>();
			ballBody.mass = 10f;
			ballBody.isKinematic = true;
			ballBody.useGravity = false;
			ball.AddComponent<MeshRenderer>().sharedMaterial = NewMaterial("Ball");

			// The surface the held ball is dragged over (InputControl switches its collider).
			GameObject userArea = Root("UserArea");
			userArea.transform.position = new Vector3(0f, BallHeight, -6f);
			// The surface is 0.01 thick at ball height and covers x -1.5 to 1.5 and z -9 to -3.
			// That encloses the ball's allowed drag range of x ±0.5 and z -7 to -5.5. Its collider
			// starts disabled.
			Box(userArea, new Vector3(3f, 0.01f, 6f)).enabled = false;

			// The ball return beside the lane, seen from the ball selection point.
			GameObject[] selectionBalls = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				GameObject selection = Root((i + 1).ToString());
				selection.tag = "SelectionBall";
				// The three balls sit at x 0.95, 1.2 and 1.45, outside the lane's half width of
				// 0.75. The middle one lies straight ahead of the selection point at x 1.2.
				selection.transform.position = new Vector3(0.95f + 0.25f * i, 0.25f, -7.2f);
				Box(selection, new Vector3(0.22f, 0.22f, 0.22f));
				selection.AddComponent<MeshRenderer>().sharedMaterial = NewMaterial("SelectionBall" + (i + 1));
				selectionBalls[i] = selection;
			}

			GameObject ballSelectionPoint = Root("BallSelectionPoint");
			ballSelectionPoint.transform.position = new Vector3(1.2f, 0.7f, -8.2f);
			// The look direction drops 0.45 for each unit forward, a downward tilt of about 24
			// degrees toward the ball return.
			ballSelectionPoint.transform.rotation = Quaternion.LookRotation(new Vector3(0f, -0.45f, 1f));

			GameObject ballThrowPoint = Root("BallThrowPoint");
			ballThrowPoint.transform.position = new Vector3(0f, 0.9f, -8.3f);
			// The throw view pitches 20 degrees down and looks along +z from behind the ball at z
			// -6.5.
			ballThrowPoint.transform.rotation = Quaternion.Euler(20f, 0f, 0f);

			#endregion Lane, pins and balls

			#region Cameras

			GameObject mainCamera = Root("Main Camera");
			mainCamera.tag = "MainCamera";
			// Only the position is set, so the main camera starts with no rotation. It is tagged
			// MainCamera so Camera.main finds it.
			mainCamera.transform.position = new Vector3(5f, 0.7f, -3f);
			mainCamera.AddComponent<Camera>().fieldOfView = 60f;
			mainCamera.AddComponent<CameraController>();

			GameObject pinViewCamera = Root("PinViewCamera");
			pinViewCamera.transform.position = new Vector3(0f, 1.2f, 8.8f);
			pinViewCamera.transform.rotation = Quaternion.Euler(25f, 0f, 0f);
			// The pin camera stays disabled. It looks 25 degrees down at the deck from 1.2 units
			// ahead of the head pin.
			pinViewCamera.AddComponent<Camera>().enabled = false;

			#endregion Cameras

			#region Replay

			// Replay is a plain object rather than a component. Of the scripts built here, only
			// InputControl receives it.
			Replay replay = new Replay();
			replay._ReplayCamera = Engine.Template("ReplayCamera");
			replay._ReplayCamera.AddComponent<Camera>();
			replay._ReplayBall = Engine.Template("ReplayBall");
			replay._ReplayBall.AddComponent<MeshRenderer>().sharedMaterial = NewMaterial("ReplayBall");
			replay._ReplayPin = Engine.Template("ReplayPins");
			for (int i = 0; i < 10; i++) {
				GameObject replayPin = new GameObject("Pin" + (i + 1));
				replayPin.transform.SetParent(replay._ReplayPin.transform);
				// Setting transform.position places each replay pin in world space on its real
				// pin's spot, wherever the parent template sits. The replay pins have no collider
				// or body.
				replayPin.transform.position = mPinSpots[i];
				replayPin.AddComponent<MeshRenderer>().sharedMaterial = pinMaterial;
			}
			replay._ReplayPin.AddComponent<PinReplay>();
			// Side, front, top and behind the deck, looking at the pins.
			replay._ReplayCameraPosition = new List<Vector3> {
				new Vector3(2f, 0.6f, 9f), new Vector3(0f, 1f, 13f), new Vector3(0f, 3f, 10.4f), new Vector3(0f, 0.8f, 6f)
			};
			// The two lists are paired by index: each rotation goes with the position at the same
			// index.
			replay._ReplayCameraRotation = new List<Vector3> {
				new Vector3(10f, 300f, 0f), new Vector3(15f, 180f, 0f), new Vector3(90f, 0f, 0f), new Vector3(10f, 0f, 0f)
			};
			// One empty PinTransform for each of the ten pins.
			for (int i = 0; i < 10; i++) {
				replay._Pin.Add(new PinTransform());
			}

			#endregion Replay

			#region Sound

			GameObject sound = Root("SoundManager");
			sound.AddComponent<AudioSource>();
			SoundManager soundManager = sound.AddComponent<SoundManager>();
			// Each controller is an AudioSource on its own child object, separate from the
			// AudioSource on the SoundManager object itself.
			soundManager.bgMusicController = Source(sound, "BGMusic");
			soundManager.audienceEffectController = Source(sound, "AudienceEffect");
			soundManager.cleanerSoundController = Source(sound, "CleanerSound");
			soundManager.ballSoundController = Source(sound, "BallSound");
			// Clip lengths are in seconds at 44100 samples per second. A 60 s clip, for example,
			// has 2,646,000 samples per channel.
			soundManager.gamePlayBGClips = new AudioClip[] { Clip("GamePlay1", 60f), Clip("GamePlay2", 75f), Clip("GamePlay3", 90f) };
			soundManager.UIBGClip = Clip("UIMusic", 60f);
			// The music source holds the menu music, looping, and plays it as the scene wakes.
			soundManager.bgMusicController.clip = soundManager.UIBGClip;
			soundManager.bgMusicController.loop = true;
			soundManager.clickClip = Clip("Click", 0.2f);
			soundManager.errorClip = Clip("Error", 0.4f);
			soundManager.unlockClip = Clip("Unlock", 1f);
			soundManager.ballLaunchClip = Clip("BallLaunch", 0.5f);
			soundManager.ballRollClip = Clip("BallRoll", 3f);
			soundManager.ballGutterClip = Clip("BallGutter", 2f);
			soundManager.ballFallClip = Clip("BallFall", 1f);
			soundManager.crowdSadMoodClip = Clip("CrowdSad", 2f);
			soundManager.crowdClapMoodForStrikeClip = Clip("CrowdStrike", 3f);
			soundManager.crowdClapMoodForSpareClip = Clip("CrowdSpare", 3f);
			soundManager.crowdGiggleMoodSound = Clip("CrowdGiggle", 2f);
			soundManager.cleanerSound = Clip("Cleaner", 2f);
			soundManager.pinCleanerCollisionSound = Clip("PinCleaner", 0.5f);
			soundManager.ballAndPinSingleCollisionSound = Clip("PinSingle", 0.5f);
			soundManager.ballAndPinMultiCollisionSound = Clip("PinMulti", 1f);

			#endregion Sound

			#region Pinsetter, board and menu ball

			GameObject cleaner = Root("Cleaner");
			// The cleaner hangs 0.6 above the deck, 0.4 in front of the head pin.
			cleaner.transform.position = new Vector3(0f, 0.6f, 9.6f);
			cleaner.AddComponent<MeshRenderer>().sharedMaterial = NewMaterial("Cleaner");
			CleanerController cleanerController = cleaner.AddComponent<CleanerController>();

			GameObject led = Root("LedBoard");
			led.transform.position = new Vector3(0f, 2.5f, 12f);
			Material ledMaterial = NewMaterial("Led");
			led.AddComponent<MeshRenderer>().sharedMaterial = ledMaterial;
			LedController ledController = led.AddComponent<LedController>();
			// The controller holds the same material instance the board renders with, so changes
			// it makes show on the board.
			ledController.mat = ledMaterial;
			ledController.noneOffset = 0f;
			ledController.normalOffset = 0.25f;
			ledController.spareOffset = 0.5f;
			ledController.strikeOffset = 0.75f;

			GameObject crowd = Root("Crowd");
			crowd.transform.position = new Vector3(0f, 1.5f, -11f);
			crowd.AddComponent<MeshRenderer>().sharedMaterial = NewMaterial("Crowd");
			crowd.AddComponent<SpriteAnimation>();

			GameObject uiBall = Root("UIBall");
			uiBall.transform.position = new Vector3(0f, 0.7f, 0f);
			uiBall.AddComponent<MeshRenderer>().sharedMaterial = NewMaterial("UIBall");
			GUIBallMovement ballMovement = uiBall.AddComponent<GUIBallMovement>();
			ballMovement._DownPos = new Vector3(0f, -1f, 0f);

			GameObject guiManager = Root("GUIManager");
			// GUIManager starts disabled; nothing in this method enables it.
			guiManager.AddComponent<GUIManager>().enabled = false;

			#endregion Pinsetter, board and menu ball

			#region Screen managers

			GameObject screenRoot = Root("ScreenManager");
			ScreenManager screenManager = screenRoot.AddComponent<ScreenManager>();
			screenManager._FirstScreen = "HomeScreen";
			// LoadingScreen enables it once the sign-in answer has come.
			screenManager.enabled = false;
			ScreenManager subScreenManager = Root("SubScreenManager").AddComponent<ScreenManager>();
			// The two sub managers get an empty first screen and stay enabled.
			subScreenManager._FirstScreen = string.Empty;
			ScreenManager subSubScreenManager = Root("SubSubScreenManager").AddComponent<ScreenManager>();
			subSubScreenManager._FirstScreen = string.Empty;

			#endregion Screen managers

			// Built before the wiring so GameManager can be handed the panel. It also adds the
			// EventSystem root.
			GameObject dailyBonus = DailyBonusPanel();

			#region Wiring

			gameManager.balls = Balls();
			gameManager.tournaments = Tournaments();
			gameManager.tips = new List<string> {
				"Drag the ball forward to throw it.",
				"Swipe sideways while the ball rolls to curve it.",
				"Heavier balls keep their line through the pins.",
				"Claim the daily bonus every day for free coins.",
				"Knock all ten pins down with the first ball for a strike."
			};
			gameManager.mainCamera = mainCamera;
			gameManager.ballSelectionPoint = ballSelectionPoint.transform;
			gameManager.ballThrowPoint = ballThrowPoint.transform;
			gameManager.gamePlayBall = ball;
			gameManager.availBalls = selectionBalls;
			gameManager.pinManager = pins;
			gameManager.screenManager = screenManager;
			gameManager.subScreenManager = subScreenManager;
			gameManager.subSubScreenManager = subSubScreenManager;
			gameManager.UIballMovement = ballMovement;
			gameManager.displayBoard = ledController;
			gameManager._DailyBonusHandler = dailyBonus;
			gameManager.mRef = mirror;
			gameManager.matWithReflection = laneWithReflection;
			gameManager.matWithoutReftion = laneWithoutReflection;
			gameManager.timeOutHeading = "Time Out";
			gameManager.timeOutSubHeading = "The turn took too long.";
			gameManager.sessionForceQuitHeading = "Game Ended";
			gameManager.sessionForceQuitSubHeading = "The other player left the game.";
			gameManager.maxGameCountForRateApp = 3;
			gameManager.bonusCoinsForRateApp = 50;
			// Indices 0 to 2 are exactly the three balls that Balls leaves unlocked.
			gameManager.defaultSelectedBall = new List<int> { 0, 1, 2 };
			gameManager._GoBallSelectionInfo = BallSelectionInfo();
			gameManager._GSwipeInfo = SwipeInfo();

			inputControl._Replay = replay;
			inputControl.userArea = userArea;
			inputControl._pin = pinTransforms;
			inputControl.subScreenManager = subScreenManager;
			// The held ball may move between z -7 and -5.5 and between x -0.5 and 0.5. Both ranges
			// lie inside the lane's width and the UserArea.
			inputControl.ballforwardDepthValue = -5.5f;
			inputControl.ballbackwardDepthValue = -7f;
			inputControl.ballMaxXValue = 0.5f;
			inputControl.ballMinXValue = -0.5f;
			inputControl.defaultAngularDrag = 1f;
			// Both the limit and the starting timer are 15 seconds.
			inputControl.maxAllowedControlTime = 15;
			inputControl.controlTimer = 15f;
			inputControl.cleanerController = cleanerController;

			ledController.subScreenManager = subScreenManager;

			#endregion Wiring

			// This runs while every root is still inactive, so any Awake it depends on waits for
			// the loop below.
			Screens.Build(screenManager, subScreenManager, subSubScreenManager);

			foreach (GameObject root in mRoots) {
				// Roots wake in creation order, EventManager first and GameManager second, before
				// any object that reads GameManager's instance.
				root.SetActive(true);
			}
			// Dropping the list ends the build; a later Root call would fail.
			mRoots = null;
		}

		#region Parts

		/// <summary>
		/// The 12 balls: the first three open, the others locked, heavier and dearer one by one.
		/// </summary>
		static List<BallsManager> Balls() {
			// Weights run from 6 to 17. Costs: i = 3 costs 100 + 50 × 0 = 100, i = 4 costs 150,
			// and i = 11 costs 100 + 50 × 8 = 500. The first three cost 0 and start unlocked.
			List<BallsManager> balls = new List<BallsManager>();
			for (int i = 0; i < 12; i++) {
				BallsManager ball = new BallsManager();
				ball.ball = NewTexture("Ball" + (i + 1));
				ball.ball3DTexture = NewTexture("Ball" + (i + 1) + "_3D");
				ball.weight = 6 + i;
				ball.isLocked = i >= 3;
				ball.cost = i >= 3 ? 100 + 50 * (i - 3) : 0;
				ball.freeballonwatchvideo = 3;
				ball._RequiredVideoToUnlock = 3;
				balls.Add(ball);
			}
			return balls;
		}

		/// <summary>The 5 tiers, each asking more and paying more.</summary>
		static List<TournamentManager> Tournaments() {
			string[] names = { "Amateur", "Novice", "Intermediate", "Advanced", "Expert" };
			List<TournamentManager> tournaments = new List<TournamentManager>();
			// Each tier's target rises by 25 and its reward by 100. For example, i = 4 gives
			// "Expert Tournament" with target 200, reward 500 and the description "Score more than
			// 200 to win 500 coins."
			for (int i = 0; i < names.Length; i++) {
				TournamentManager tournament = new TournamentManager();
				tournament.tournamentName = names[i] + " Tournament";
				tournament.targetScore = 100 + 25 * i;
				tournament.reward = 100 * (i + 1);
				tournament.description = "Score more than " + tournament.targetScore + " to win " + tournament.reward + " coins.";
				tournaments.Add(tournament);
			}
			return tournaments;
		}

		/// <summary>
		/// The daily bonus panel (a UI canvas): five day boxes, each with its claim button, and a
		/// close button, all calling OnButtonClick as the scene wired them.
		/// </summary>
		static GameObject DailyBonusPanel() {
			GameObject eventSystem = Root("EventSystem");
			EventSystem events = eventSystem.AddComponent<EventSystem>();

			GameObject root = Root("DailyBonusHandler");
			DailyBonusHandler handler = root.AddComponent<DailyBonusHandler>();
			handler._EventSystem = events;
			// The panel and its dark half-transparent backdrop start hidden. The panel, its
			// backdrop and its children are UI objects, so they wake with the DailyBonusHandler
			// root.
			handler.Panel = UI("Panel", root.transform);
			handler.Panel.SetActive(false);
			handler.Alpha = UI("Alpha", root.transform);
			handler.Alpha.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0.5f);
			handler.Alpha.SetActive(false);
			handler.Panelpos = new Vector3(640f, 400f, 0f);
			handler.Alphapos = new Vector3(640f, 400f, 0f);
			handler._TextColorOnDisable = new Color(0.5f, 0.5f, 0.5f, 1f);
			handler._ClaimedBGcolor = new Color(0.3f, 0.3f, 0.3f, 1f);
			handler.FadeImage = UI("FadeImage", handler.Panel.transform).AddComponent<Image>();
			handler.FadeImage.sprite = NewSprite("Fade");
			handler.ClaimImage = UI("ClaimImage", handler.Panel.transform).AddComponent<Image>();
			handler.ClaimImage.sprite = NewSprite("Claim");

			string[] days = { "One", "Two", "Three", "Four", "Five" };
			DailyBonus[] bonuses = new DailyBonus[days.Length];
			handler._Button = new Button[days.Length];
			handler._ButtonText = new Text[days.Length];
			handler._TimetTextt = new Text[days.Length];
			handler._AvailableInfo = new Text[days.Length];
			handler._ClaimValue = new Text[days.Length];
			handler.DayHeading = new Text[days.Length];
			handler._BoxBG = new Image[days.Length];
			for (int i = 0; i < days.Length; i++) {
				GameObject box = UI("Day" + days[i], handler.Panel.transform);
				handler._BoxBG[i] = box.AddComponent<Image>();
				handler.DayHeading[i] = Label("DayHeading", box.transform, "Day " + (i + 1));
				handler._ClaimValue[i] = Label("ClaimValue", box.transform, string.Empty);
				handler._AvailableInfo[i] = Label("AvailableInfo", box.transform, string.Empty);
				handler._TimetTextt[i] = Label("TimeText", box.transform, string.Empty);
				GameObject buttonObject = UI("Day" + days[i] + "Button", box.transform);
				buttonObject.AddComponent<Image>();
				Button button = buttonObject.AddComponent<Button>();
				// One parameterless listener serves all five day buttons and the close button.
				button.onClick.AddListener(handler.OnButtonClick);
				handler._Button[i] = button;
				handler._ButtonText[i] = Label("Text", buttonObject.transform, "Locked");

				DailyBonus bonus = new DailyBonus();
				bonus.Day = "Day " + (i + 1);
				// Bonuses rise by 50 from 100, so day five is 300. Only day one starts Available;
				// the rest are Locked.
				bonus.BonusValue = 100 + 50 * i;
				bonus.BonusStatus = i == 0 ? DailyBonusStatus.Available : DailyBonusStatus.Locked;
				bonuses[i] = bonus;
			}
			GameObject close = UI("CloseButton", handler.Panel.transform);
			close.AddComponent<Image>();
			close.AddComponent<Button>().onClick.AddListener(handler.OnButtonClick);

			// The Inspector values of the TimedBonusHandler base: the days and a day between them.
			FieldInfo daily = typeof(TimedBonusHandler).GetField("_DailyBonus", BindingFlags.Instance | BindingFlags.NonPublic);
			// The fields belong to TimedBonusHandler and are non-public, so reflection on that
			// type sets them. A missing field makes GetField return null, and SetValue then
			// throws. The boxed int must match the field's type.
			daily.SetValue(handler, bonuses);
			FieldInfo bonusTime = typeof(TimedBonusHandler).GetField("BonusTime", BindingFlags.Instance | BindingFlags.NonPublic);
			// 86400 is 24 × 60 × 60, one day in seconds.
			bonusTime.SetValue(handler, 86400);
			return root;
		}

		/// <summary>The bar that tells how to pick balls (GameManager.BallSelectionInfo).</summary>
		static GameObject BallSelectionInfo() {
			GameObject info = Engine.Template("BallSelectionInfo");
			info.transform.position = new Vector3(1.3f, 0.85f, 0f);
			GameObject text = new GameObject("Text");
			text.transform.SetParent(info.transform);
			text.transform.localPosition = Vector3.zero;
			// GUIText on a child at the bar's own position carries the message; the bar reaches it
			// through _Childtext.
			GUIText guiText = text.AddComponent<GUIText>();
			guiText.text = "Select any three balls to play.";
			guiText.fontSize = 12;
			BallInfoBar bar = info.AddComponent<BallInfoBar>();
			bar._Childtext = guiText;
			// MoveTowards takes -_mfspeed as its step, so the speed is given negative.
			bar._mfspeed = -0.05f;
			bar._Staypos = new Vector3(0.5f, 0.85f, 0f);
			bar._Endpos = new Vector3(-0.5f, 0.85f, 0f);
			return info;
		}

		/// <summary>The swipe hint (GameManager.BallSpinInfo): a swinging hand and a moving arrow.</summary>
		static GameObject SwipeInfo() {
			GameObject info = Engine.Template("SwipeInfo");
			// The hand, arrow and tap marks are UI children of the template. SelfDestructor is
			// given 3 seconds on the whole hint.
			GameObject hand = UI("Hand", info.transform);
			hand.AddComponent<Image>();
			hand.AddComponent<Handrotation>()._direction = direct.back;
			GameObject arrow = UI("Arrow", info.transform);
			arrow.AddComponent<Image>();
			ControlIndicator swipe = arrow.AddComponent<ControlIndicator>();
			swipe._IndicationType = IndicationType.Swipe;
			swipe._directiontype = directiontype.right;
			GameObject tap = UI("Tap", info.transform);
			tap.AddComponent<Image>();
			ControlIndicator pulse = tap.AddComponent<ControlIndicator>();
			pulse._IndicationType = IndicationType.Tap;
			// The tap pulse is given a range of 0.8 to 1.2.
			pulse.minvalue = 0.8f;
			pulse.maxvalue = 1.2f;
			info.AddComponent<SelfDestructor>().Destoytimer = 3f;
			return info;
		}

		#endregion Parts

		#region Helpers

		/// <summary>A scene root, kept inactive until the whole scene is wired.</summary>
		static GameObject Root(string name) {
			// The object is deactivated before it is recorded, so none of the components added
			// later wake until Build activates it.
			GameObject go = new GameObject(name);
			go.SetActive(false);
			mRoots.Add(go);
			return go;
		}

		static GameObject UI(string name, Transform parent) {
			// UI objects are not roots and are not recorded. Each is active itself, so it wakes
			// when its root does.
			GameObject go = new GameObject(name, typeof(RectTransform));
			go.transform.SetParent(parent);
			return go;
		}

		static Text Label(string name, Transform parent, string value) {
			// White text, so labels show on the dark panel.
			Text text = UI(name, parent).AddComponent<Text>();
			text.text = value;
			text.color = Color.white;
			return text;
		}

		static BoxCollider Box(GameObject go, Vector3 size) {
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = size;
			return box;
		}

		static AudioSource Source(GameObject parent, string name) {
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform);
			return go.AddComponent<AudioSource>();
		}

		static AudioClip Clip(string name, float seconds) {
			// The sample count is the seconds times 44100, truncated. A 0.2 s click, for example,
			// gives 8820 samples in each of 2 channels. No sample data is set.
			return AudioClip.Create(name, (int)(seconds * 44100), 2, 44100, false);
		}

		static Material NewMaterial(string name) {
			Material material = new Material(Shader.Find("Standard"));
			material.name = name;
			// Each material gets its own 4×4 texture named after it.
			material.mainTexture = NewTexture(name);
			return material;
		}

		static Texture2D NewTexture(string name) {
			Texture2D texture = new Texture2D(4, 4);
			texture.name = name;
			return texture;
		}

		static Sprite NewSprite(string name) {
			Texture2D texture = NewTexture(name);
			// The sprite uses the whole 4×4 texture with its pivot at the centre.
			return Sprite.Create(texture, new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
		}

		#endregion Helpers
	}

	/// <summary>
	/// The cushion at the back of the pit: what falls in stops there (the stand-in's physics has
	/// no sideways contact).
	/// </summary>
	public class PitCushion : MonoBehaviour {
		/// <summary>
		/// Runs every frame over all live objects, skipping null entries.
		/// </summary>
		void Update() {
			// With the pit at y -0.55 this gives -0.5, the pit's top. The test below therefore
			// catches bodies whose origin is under -0.5 + 0.5 = 0, the deck level.
			float top = transform.position.y + 0.05f;
			foreach (GameObject go in Engine.LiveObjects()) {
				if (go == null) {
					continue;
				}
				Rigidbody body = go.GetComponent<Rigidbody>();
				// Only non-kinematic bodies beyond the end of the lane at z 11.2 are touched. Pins
				// and the ball are skipped while they stay kinematic.
				if (body != null && !body.isKinematic && go.transform.position.z > 11.2f && go.transform.position.y < top + 0.5f) {
					// The vertical speed is kept so a falling body keeps dropping. Only its x and
					// z motion and its spin are cleared.
					body.velocity = new Vector3(0f, body.velocity.y, 0f);
					body.angularVelocity = Vector3.zero;
				}
			}
		}
	}
}
