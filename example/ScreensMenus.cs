/*
 * Builds the menu screen templates. Home with its quit dialog and background, the single and
 * multiplayer menus, settings, shop, records and credits go on the main manager; the tournament
 * and local record lists go on the sub manager; and three ball selection screens share one info
 * bar. Each helper makes a screen, adds its manager and binds items field by field, and a few
 * private fields are filled by reflection through Set. The settings sliders take fixed cells on
 * the two bottom rows that NextCell never hands out, so they cannot overlap a button.
 */
using UnityEngine;

namespace Example {
	/// <summary>The menu screens: home and what it opens, and ball selection.</summary>
	public static partial class Screens {
		static void BuildMenus(ScreenManager main, ScreenManager sub) {
			Home(main);

			GameObject screen = NewScreen("SinglePlayerScreen", main);
			SinglePlayerGUIItemsManager single = screen.AddComponent<SinglePlayerGUIItemsManager>();
			// These buttons are made with no field bound; only the image below is bound.
			foreach (string name in new[] { "Practice", "Exhibition", "Tournament", "BackButton", "ChangeBallButton", "VideoButtonForCoins" }) {
				Button(screen, name);
			}
			single._SinglePlayerImage = Image(screen, "SinglePlayerImage").gameObject;
			// The entry animation ends at the cell the image was just placed on, so the image
			// finishes where the layout put it.
			single._SinglePlayerImage.AddComponent<MenuItemEntryAnim>()._EndPos = single._SinglePlayerImage.transform.position;

			screen = NewScreen("MultiPlayerScreen", main);
			screen.AddComponent<MultiPlayerGUIItemsManager>();
			foreach (string name in new[] { "CashPlay", "OnDevice", "Wi-Fi", "Bluetooth", "BackButton", "ChangeBallButton", "VideoButtonForCoins" }) {
				Button(screen, name);
			}

			Setting(main);
			Shop(main);
			Records(main);

			screen = NewScreen("CreditScreen", main);
			screen.AddComponent<CreditGUIItemsManager>();
			Button(screen, "CancelButton");
			Text(screen, "CreditsText", "Credits");

			screen = NewScreen("TournamentScreen", sub);
			TournamentGUIItemsManager tournament = screen.AddComponent<TournamentGUIItemsManager>();
			Button(screen, "CancelButton");
			// Challange1Button to Challange5Button line up by number with TournamentSubHeading1..5
			// and Status1..5, so challenge n sits at array index n - 1.
			for (int i = 1; i <= 5; i++) {
				Button(screen, "Challange" + i + "Button");
			}
			tournament.tournamentSubHeading = Texts(screen, "TournamentSubHeading", 5);
			tournament.status = Images(screen, "Status", 5);

			screen = NewScreen("LocalRecordScreen", sub);
			LocalScoreGUIItemsmanager local = screen.AddComponent<LocalScoreGUIItemsmanager>();
			local.resetButton = Button(screen, "ResetButton");
			Button(screen, "CancelButton");
			// Ten rows: the serial number, name and score arrays share an index, so row 1 is index
			// 0 in all three.
			local.serialNos = Texts(screen, "SerialNo", 10);
			local.playerNames = Texts(screen, "PlayerName", 10);
			local.playerScores = Texts(screen, "PlayerScore", 10);

			// One info bar template is shared by all three ball selection screens, not one bar
			// each.
			GameObject infoBar = InfoBar();
			BallSelection("BallSelection", BallSelctionGUIItemManager.SelectionType.Normal, main, infoBar);
			BallSelection("BallSelectionSinglePlayer", BallSelctionGUIItemManager.SelectionType.SinglePlayer, main, infoBar);
			BallSelection("BallSelectionMultiPlayer", BallSelctionGUIItemManager.SelectionType.Multiplayer, main, infoBar);
		}

		static void Home(ScreenManager main) {
			GameObject screen = NewScreen("HomeScreen", main);
			HomeScrenGUIItemsManager home = screen.AddComponent<HomeScrenGUIItemsManager>();
			foreach (string name in new[] { "SinglePlayer", "MultiPlayer", "Setting", "Shop", "Records", "Credits", "DailyBonus", "Profun" }) {
				Button(screen, name);
			}
			home.dailyBonusIndicator = Image(screen, "DailyBonusIndicator").gameObject;
			// The quit dialog Escape opens over the home screen: uGUI buttons Yes and Cancel.
			home.quitScreenPrefab = Engine.Template("QuitScreen");
			home.quitScreenPrefab.AddComponent<QuitScreenGUIItemsManager>();
			// The two children must be named Yes and Cancel, the names QuitButtons looks up in its
			// Awake.
			Child(home.quitScreenPrefab, "Yes").AddComponent<UnityEngine.UI.Button>();
			Child(home.quitScreenPrefab, "Cancel").AddComponent<UnityEngine.UI.Button>();
			// QuitButtons is added last, after the manager and both children exist, because its
			// Awake needs all three.
			home.quitScreenPrefab.AddComponent<QuitButtons>();
			// The menu background the home screen spawns once and keeps as a persistent object.
			GameObject background = Engine.Template("MenuBackGround");
			// With the default scale of one and no inset, the GUITexture covers the whole screen
			// from its centre; z -1 puts it behind the items at z 0 and the texts at z 1.
			background.transform.position = new Vector3(0.5f, 0.5f, -1f);
			background.AddComponent<GUITexture>().texture = Blank("MenuBackGround");
			home.objectPrefabArray = new[] { background };
		}

		/// <summary>
		/// Wires the quit dialog's buttons to its manager when the dialog is made, as Unity's scene
		/// would; each copy gets its own click events.
		/// </summary>
		class QuitButtons : MonoBehaviour {
			void Awake() {
				QuitScreenGUIItemsManager quit = GetComponent<QuitScreenGUIItemsManager>();
				// Both buttons call into the manager on the same object, so each dialog copy's Yes
				// and Cancel reach that copy's OnYes and OnCancel.
				Wire("Yes", quit.OnYes);
				Wire("Cancel", quit.OnCancel);
			}

			void Wire(string name, UnityEngine.Events.UnityAction action) {
				// transform.Find with a plain name looks only at direct children; if no child has
				// that name it returns null and the GetComponent call throws.
				UnityEngine.UI.Button button = transform.Find(name).GetComponent<UnityEngine.UI.Button>();
				// A fresh UnityEvent replaces any listeners the button held, so each button calls
				// only the one action added next.
				button.onClick = new UnityEngine.Events.UnityEvent();
				button.onClick.AddListener(action);
			}
		}

		static void Setting(ScreenManager main) {
			GameObject screen = NewScreen("SettingScreen", main);
			SettingGUIItemsManager setting = screen.AddComponent<SettingGUIItemsManager>();
			Button(screen, "CancelButton");
			setting.recorderButton = Button(screen, "RecOnOffButton");
			setting.recorderImage = Image(screen, "RecorderBG");
			setting.recorderText = Text(screen, "RecorderText", "Recorder");
			setting.RateAppButton = Button(screen, "RateApp");
			setting.RateAppBG = Image(screen, "RateAppBG");
			// Reflection is on by default, so the button first offers to turn it off.
			setting.reflectionbutton = Button(screen, "RefOnOffButtonOff");
			setting.reflectiontexture = Blanks("Reflection", 4);
			// The mic, opt-out, privacy and backdrop objects live in private fields, so Set fills
			// them by reflection; each string must match the manager's field name exactly.
			Set(setting, "_GoMicON", Button(screen, "MicBtnOn").gameObject);
			Set(setting, "_GoMicOFF", Button(screen, "MicBtnOff").gameObject);
			Set(setting, "_Gomictext", Text(screen, "MicText", "Mic").gameObject);
			Set(setting, "_ReflectionBG", Image(screen, "ReflectionBG").gameObject);
			Set(setting, "OptoutButton", Image(screen, "OptoutButton").gameObject);
			Set(setting, "Opttext", Text(screen, "OptText", "Opt out").gameObject);
			Set(setting, "optinfo", Text(screen, "OptInfo").gameObject);
			// RateAppBg and RateAppBG hold the same backdrop object, so showing or hiding it
			// through either field changes both.
			Set(setting, "RateAppBg", setting.RateAppBG.gameObject);
			Set(setting, "PrivacyPolicy", Button(screen, "PrivacyPolicy").gameObject);
			Set(setting, "PrivacyPolicyText", Text(screen, "PrivacyPolicyText", "Privacy Policy").gameObject);

			// Each knob runs along its own bottom row between its two track ends; it shows once
			// the screen has entered.
			setting._music = Slider(screen, "MusicSlider", HorozontalSlider.SliderType.music, Rows - 2);
			setting.sfx = Slider(screen, "FXSlider", HorozontalSlider.SliderType.sfx, Rows - 1);
			// The transforms bound here belong to the knobs themselves, the same objects that
			// carry the slider components.
			setting.musicSlider = setting._music.transform;
			setting.fxSlider = setting.sfx.transform;
		}

		static HorozontalSlider Slider(GameObject screen, string name, HorozontalSlider.SliderType type, int row) {
			GameObject knob = Child(screen, name);
			// The knob starts in column 16: CellPos(16, 18) gives x = (16 * 40 + 20) / 1280 =
			// 0.515625 and y = 1 - (18 * 40 + 20) / 800 = 0.075.
			Place(knob, CellPos(Columns / 2, row));
			// The exit animation's end point is the knob's starting cell.
			knob.AddComponent<MenuItemExitAnim>()._EndPos = knob.transform.position;
			HorozontalSlider slider = knob.AddComponent<HorozontalSlider>();
			slider.sliderType = type;
			// The track ends sit in columns 4 and 27 of the same row, at x = 180 / 1280 = 0.140625
			// and 1100 / 1280 = 0.859375, so the knob at 0.515625 starts between them.
			slider.leftTexture = Place(Child(screen, name + "Left"), CellPos(4, row));
			slider.rightTexture = Place(Child(screen, name + "Right"), CellPos(Columns - 5, row));
			knob.SetActive(false);
			return slider;
		}

		/// <summary>Sets a private [SerializeField] field, as Unity's scene does.</summary>
		static void Set(object target, string field, object value) {
			// GetType finds fields on the manager's own type, so a private field declared on a
			// base type is not found; a name that matches nothing makes GetField return null, and
			// SetValue then throws.
			target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic
				| System.Reflection.BindingFlags.Public).SetValue(target, value);
		}

		static void Shop(ScreenManager main) {
			GameObject screen = NewScreen("ShopScreen", main);
			ShopGUIItemsManager shop = screen.AddComponent<ShopGUIItemsManager>();
			Button(screen, "BackButton");
			Button(screen, "VideoButtonForCoins");
			shop.unLockButton = Button(screen, "UnlockBallButton");
			shop.VideoAdsforFreeballs = Button(screen, "VideoButton");
			shop.buyCoinsButton = Button(screen, "AvailCurrencyButton");
			// The twelve ball covers and the twelve locks share an index: BallCover 1 and Lock1
			// are both at index 0.
			shop.balls = BallCovers(screen);
			shop.locks = Images(screen, "Lock", 12);
			shop.selectedUIBallImage = Image(screen, "SelectedBall");
			shop.selectedBallWeightText = Text(screen, "SelectedBallWeight");
			shop.selectedBallCostText = Text(screen, "SelectedBallCost");
			shop.availableCoins = Text(screen, "AvailableCoins");
			shop._Gettrialtext = Label(screen, "GetTrials");
			shop._AvailableTrials = Label(screen, "AvailableTrials");
			shop._WatchedVideos = Label(screen, "WatchedVideos");
			shop._RemainingVideos = Label(screen, "RemainingVideos");
			shop._UnlockText = Label(screen, "UnlockText", "Unlock");
			shop._WatchVideoInfoText = new[] { Label(screen, "WatchVideoInfo", "Watch videos to unlock") };
			shop.__WatchVideoInfoTexture = new[] { Plain(screen, "WatchVideoInfoBG") };
			// The nine trial labels and the nine backdrops share an index, so BallTrial1 and
			// BallTrialBG1 are both at index 0.
			shop._Balltrialtext = Labels(screen, "BallTrial", 9);
			shop._Balltrialbg = Plains(screen, "BallTrialBG", 9);
			// From here the GameObject fields reuse items already bound where they match:
			// VdeoButton, SelectedBallCostText, TrailTextValue, unlockButton and Unlocktext each
			// point at an object another field holds, so hiding one hides the other.
			shop.VdeoButton = shop.VideoAdsforFreeballs.gameObject;
			shop.Paymentinfobg = Image(screen, "PaymentInfoBG").gameObject;
			shop.SelectedBallCostText = shop.selectedBallCostText.gameObject;
			shop.TrailBg = Image(screen, "TrialBG").gameObject;
			shop.TrailText = Text(screen, "TrialText", "Trials").gameObject;
			shop.TrailTextValue = shop._AvailableTrials.gameObject;
			shop.unlockButton = shop.unLockButton.gameObject;
			shop.Unlocktext = shop._UnlockText.gameObject;
			shop.BuyCoinstext = Text(screen, "BuyCoinsText", "Buy Coins").gameObject;
			shop.VideoButtonText = Text(screen, "VideoButtonText", "Watch Video").gameObject;
		}

		static void Records(ScreenManager main) {
			GameObject screen = NewScreen("RecordScreen", main);
			RecordGUIItemsManager record = screen.AddComponent<RecordGUIItemsManager>();
			Button(screen, "LocalScoreButton");
			Button(screen, "BackButton");
			record.rightArrowButton = Button(screen, "RightButton");
			record.leftArrowButton = Button(screen, "LeftButton");
			record.acheimentButton = Button(screen, "AchievementButton");
			record.acheimentBG = Image(screen, "AchievementBG");
			record.globalScoreButton = Button(screen, "GlobalScoreButton");
			record.globalScoreBG = Image(screen, "GlobalScoreBG");
			record.achievedImage = Image(screen, "AchievedImage");
			record.trophies = Images(screen, "Trophy", 5);
			// Index 0 is the locked texture and index 1 the unlocked one.
			record.lockState = new[] { Blank("TrophyLocked"), Blank("TrophyUnlocked") };
			record.helpTextBGImage = Image(screen, "HelpTextBG");
			// The help line is split over two texts, HelpText1 and HelpText2.
			record.helpText = new[] { Text(screen, "HelpText1", "Win this tournament"), Text(screen, "HelpText2", "to unlock the trophy") };
		}

		/// <summary>The tip bar ball selection shows every few seconds: slides in from the right, stays, slides out.</summary>
		static GameObject InfoBar() {
			GameObject bar = Engine.Template("BallInfoBar");
			// The bar starts at x 1.3, past the right edge, stays at 0.7 and ends at -0.3, past
			// the left edge: 0.6 of the screen width to the stay point and 1.0 from there to the
			// end, which is why the speed is negative.
			bar.transform.position = new Vector3(1.3f, 0.1f, 2f);
			BallInfoBar info = bar.AddComponent<BallInfoBar>();
			info._mfspeed = -0.02f;
			info._Staypos = new Vector3(0.7f, 0.1f, 2f);
			info._Endpos = new Vector3(-0.3f, 0.1f, 2f);
			GameObject text = Child(bar, "InfoText");
			info._Childtext = text.AddComponent<GUIText>();
			info._Childtext.text = "Pick three balls, then Play";
			info._Childtext.fontSize = 12;
			return bar;
		}

		static void BallSelection(string name, BallSelctionGUIItemManager.SelectionType type, ScreenManager main, GameObject infoBar) {
			GameObject screen = NewScreen(name, main);
			BallSelctionGUIItemManager selection = screen.AddComponent<BallSelctionGUIItemManager>();
			selection.selectionType = type;
			selection.Balls = BallCovers(screen);
			// videoballs is the same array as Balls, not a copy, so a change made through either
			// field shows in both.
			selection.videoballs = selection.Balls;
			// Twelve locks, index-aligned with the twelve ball covers.
			selection.locks = Images(screen, "Lock", 12);
			selection.playButton = Button(screen, "PlayButton");
			Button(screen, "BackButton");
			selection.selectthreeBallsImage = Image(screen, "SelectThreeBallsBG");
			selection.selectthreeBallsText = Label(screen, "SelectThreeBalls", "Select three balls");
			selection.timerImage = Image(screen, "TimerBG");
			selection.timerText = Label(screen, "Timer");
			// Balls 4 to 12 carry a use count, its background and a video button.
			string[] videoNames = { "VideoAdsfour", "VideoAdsfive", "VideoAdsSix", "VideoAdsSeven", "VideoAdsEight", "VideoAdsNIne", "VideoAdsTen", "VideoAdsEleven", "VideoAdsTwelve" };
			selection._VideoAdsButton = new GameObject[videoNames.Length];
			for (int i = 0; i < videoNames.Length; i++) {
				// Video button i is for ball i + 4, so VideoAdsfour is at index 0; BallsLeft1 and
				// BallsLeftBG1 below share that index.
				selection._VideoAdsButton[i] = Button(screen, videoNames[i]).gameObject;
			}
			selection._Remainingballinfo = Labels(screen, "BallsLeft", 9);
			selection._BallLeftInfoBG = Plains(screen, "BallsLeftBG", 9);
			selection.style = new GUIStyle();
			selection._ballinfobar = infoBar;
			// The name field's backdrop under the text area OnGUI draws (176, 45, 100 x 20 on a
			// 426 x 320 screen, from the top): the player taps it to type a name.
			GUITexture nameField = Child(screen, "NameField").AddComponent<GUITexture>();
			// Zero scale makes the pixel inset the whole rect, as in Place.
			nameField.transform.localScale = Vector3.zero;
			// The 426 x 320 layout is scaled to the screen size read when the template is built:
			// at 1280 x 800, fx is about 3.005 and fy is 2.5.
			float fx = Screen.width / 426f, fy = Screen.height / 320f;
			// GUITexture rects are measured up from the bottom, so the text area's lower edge, 45
			// + 20 = 65 units from the top, becomes Screen.height - 65 * fy; at 800 pixels high
			// that is 800 - 162.5 = 637.5.
			nameField.pixelInset = new Rect(176f * fx, Screen.height - 65f * fy, 100f * fx, 20f * fy);
		}
	}
}
