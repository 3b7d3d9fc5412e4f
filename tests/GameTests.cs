/*
 * Tests the game's scripts on the stub engine: levels come from Level.Build, time from Level.Run
 * (ten 0.1 s frames per second), and input from SendMessage through Tap, with checks on
 * active-scene counts, TextMesh text, PlayerPrefs and the recorded Java calls. The static
 * constructor records the start-up calls once. The instance constructor then runs before each test
 * and empties the scene, preferences and call log. GameData.Instance and the billing stub's paid
 * set are never reset, so tests read the unlock level instead of assuming one.
 */
using DragonRescue3D;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The game's statics (the start-up, GameData, PlayerPrefs, the scene) are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	const string Mv360 = "com.syrizo.util.Mv360Unity.";
	/// <summary>
	/// Java calls made during the very first build, copied before any test's constructor clears
	/// AndroidJavaObject.Calls.
	/// </summary>
	static readonly string[] StartUp;

	/// <summary>
	/// Runs once before the first test instance, so the start-up calls happen here and no later
	/// test can see them in Calls.
	/// </summary>
	static GameTests()
	{
		Level.Build(1, "R");
		StartUp = AndroidJavaObject.Calls.ToArray();
	}

	/// <summary>
	/// xUnit builds a new instance per test, so this runs before each one; LoadLevel(0) kills every
	/// object not kept by DontDestroyOnLoad.
	/// </summary>
	public GameTests()
	{
		Application.LoadLevel(0);
		PlayerPrefs.DeleteAll();
		AndroidJavaObject.Calls.Clear();
	}

	/// <summary>
	/// Cells are named "x,y" by Level.Build, with y = 1 for the bottom row; Find sees only live
	/// active objects, so a cleared cell gives null and SendMessage then throws.
	/// </summary>
	static GameObject Tap(string cell, string message = "OnMouseDown", object value = null)
	{
		GameObject gameObject = GameObject.Find(cell);
		gameObject.SendMessage(message, value);
		return gameObject;
	}

	static int Count(System.Type type)
	{
		return Object.FindObjectsOfType(type).Length;
	}

	/// <summary>
	/// Reads the first active component of the type; with none, the cast result is null and
	/// GetComponent throws.
	/// </summary>
	static string Text(System.Type type)
	{
		return ((Component)Object.FindObjectOfType(type)).GetComponent<TextMesh>().text;
	}

	[Fact]
	public void StartUpCreatesOneLastingManagerAndAsksForTheBanner()
	{
		// The banner request must be among the start-up calls; a second initialiser and a level
		// load must then add no manager and no Java call.
		Assert.Contains(Mv360 + "showAdvertisement(activity, 736, YOUR_BANNER_SPACE_ID, 0)", StartUp);
		new GameObject("Again").AddComponent<CmBillingInitialize>();
		Application.LoadLevel(2);
		Assert.Equal(1, Count(typeof(CmBillingManager)));
		Assert.Same(CmBillingManager.Instance, GameObject.Find("CmBillingManager").GetComponent<CmBillingManager>());
		Assert.Empty(AndroidJavaObject.Calls);
	}

	[Fact]
	public void MusicSwitchIsStoredAndReadBackAtStartUp()
	{
		CmBillingManager manager = CmBillingManager.Instance;
		bool enabled = manager.MusicSwitch();
		Assert.Equal(enabled ? 1 : 0, PlayerPrefs.GetInt("music"));
		// The second switch restores the setting, and the write below puts the original value back
		// before InitBillingManager reads it again.
		manager.MusicSwitch();
		PlayerPrefs.SetInt("music", enabled ? 1 : 0);
		manager.InitBillingManager();
		Assert.Equal(enabled, manager.BMusicEnabled);
	}

	[Fact]
	public void LevelStartShowsStoredScoreSoundSettingMusicAndInterstitial()
	{
		CmBillingManager.Instance.DebugMode = true;
		GamePlayManager manager = Level.Build(1, "R");
		// One frame (0.1 × 10 = 1 loop), enough to run Start on every new script.
		Level.Run(0.1f);
		CmBillingManager.Instance.DebugMode = false;
		Assert.Equal("0", Text(typeof(ScoreBoard)));
		// The default -1 would show the key was never written; the test expects the level start to
		// store 0.
		Assert.Equal(0, PlayerPrefs.GetInt("DragonRescue3D.Score", -1));
		Assert.True(AudioListener.pause);
		Assert.True(manager.audio.isPlaying);
		Assert.Equal("music", manager.audio.clip.name);
		Assert.Contains(Mv360 + "showInterstitial(activity, YOUR_INTERSTITIAL_ID, 1)", AndroidJavaObject.Calls);

		PlayerPrefs.SetInt("DragonRescue3D.Score", 42);
		PlayerPrefs.SetInt("DragonRescue3D.Sound", 1);
		// Building again loads level 2, which kills the first scene; the stored 42 and the sound
		// setting 1 must then show.
		Level.Build(2, "R");
		Level.Run(0.1f);
		Assert.Equal("42", Text(typeof(ScoreBoard)));
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void SoundSettingIsStoredAndPausesTheListener()
	{
		GamePlayManager manager = Level.Build(1, "R");
		manager.ActivateSounds(true);
		Assert.True(manager.IsSoundActive);
		Assert.False(AudioListener.pause);
		manager.ActivateSounds(false);
		Assert.Equal(0, PlayerPrefs.GetInt("DragonRescue3D.Sound", -1));
		Assert.False(manager.IsSoundActive);
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void MoreButtonOpensTheMoreGamesPage()
	{
		new GameObject("More").AddComponent<MoreBtn>().gameObject.SendMessage("OnMouseDown");
		Assert.Equal(new[] { Mv360 + "viewMoreGames(activity)" }, AndroidJavaObject.Calls);
	}

	[Fact]
	public void PurchaseAnswersUnpaidUntilTheTestMarksTheItemPaid()
	{
		CmBillingManager manager = CmBillingManager.Instance;
		string answer = null;
		// The billing stub answers at once through SendMessage, so answer is set before Billing
		// returns; the expected text is "001|0", since Failed is 0.
		manager.payCallback = (index, code) => answer = index + "|" + code;
		manager.Billing(CmBillingConstant.Price1Rmb20);
		manager.payCallback = null;
		Assert.Equal("001|" + CmBillingService.Failed, answer);
		Assert.False(manager.BillingForever(CmBillingConstant.Price2Rmb15));
		// The paid set is never cleared, so this item stays paid for any later test in the
		// process.
		CmBillingService.MarkPaid(CmBillingConstant.Price2Rmb15);
		Assert.True(manager.BillingForever(CmBillingConstant.Price2Rmb15));
	}

	[Fact]
	public void ExitGameQuits()
	{
		CmBillingManager.Instance.ExitGame();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void AdBridgesReachTheirJavaHelpersWithTheActivity()
	{
		Mv360Android.Instance.InitializeApp();
		Mv360Android.Instance.ShowMoreGames();
		Mv360Android.Instance.DestroyApp();
		// The true argument shows up as a final 1, where the start-up banner had 0.
		Mv360Android.Instance.ShowAdvertisement(5, true);
		BaiTongAndroid.Instance.InitializeApp();
		BaiTongAndroid.Instance.ShowMoreGames();
		BaiTongAndroid.Instance.DestroyApp();
		BaiTongAndroid.Instance.ShowAdvertisement(7);
		const string BaiTong = "com.syrizo.util.BaiTongUnity.";
		Assert.Equal(new[] {
			Mv360 + "initializeApp(activity)", Mv360 + "viewMoreGames(activity)", Mv360 + "destroyApp(activity)",
			Mv360 + "showAdvertisement(activity, 5, YOUR_BANNER_SPACE_ID, 1)",
			BaiTong + "initializeApp(activity)", BaiTong + "viewMoreGames(activity)", BaiTong + "destroyApp(activity)",
			BaiTong + "showAdvertisement(activity, 7)" }, AndroidJavaObject.Calls);
	}

	[Fact]
	public void TapClearsTheConnectedSameTagGroupOnly()
	{
		// Rows read top first, so y = 2 holds R R B and y = 1 holds B R R; 2,2 is a lone B and
		// must not clear.
		Level.Build(1, "RRB", "BRR");
		Level.Run(0.1f);
		Tap("2,2");
		Assert.Equal(6, Count(typeof(DestructibleBlock)));
		// The R group at 0,2 links 1,2, 1,1 and 2,1, so four blocks go and 2,2 and 0,1 stay,
		// listed in creation order; one Pop and one score popup are expected for the group.
		Tap("0,2");
		Level.Run(0.1f);
		Assert.Equal(new[] { "2,2", "0,1" }, System.Array.ConvertAll(Object.FindObjectsOfType(typeof(DestructibleBlock)), b => ((Component)b).gameObject.name));
		Assert.Single(GameObject.FindGameObjectsWithTag("Pop"));
		Assert.Equal(1, Count(typeof(ScoreAddition)));
	}

	[Fact]
	public void RocketHitClearsTheBlockAloneWithNoScorePopup()
	{
		Level.Build(1, "RR");
		Level.Run(0.1f);
		GameObject rocket = new GameObject("Rocket");
		rocket.tag = "Rocket";
		// A collision with an object tagged Rocket must clear only that block, with a pop but no
		// score popup.
		Tap("0,1", "OnCollisionEnter", new Collision(rocket));
		Level.Run(0.1f);
		Assert.Null(GameObject.Find("0,1"));
		Assert.NotNull(GameObject.Find("1,1"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Pop"));
		Assert.Equal(0, Count(typeof(ScoreAddition)));
	}

	[Fact]
	public void DragonReachingTheFloorIsSavedAndRemoved()
	{
		// The dragon sits at 0,3 above R at 0,2 and B at 0,1.
		Level.Build(1, "D", "R", "B");
		Level.Run(0.1f);
		Dragon dragon = GameObject.Find("0,3").GetComponent<Dragon>();
		Assert.True(dragon.IsStranded);
		// Touching a block must not save the dragon.
		Tap("0,3", "OnCollisionEnter", new Collision(GameObject.Find("0,2")));
		Assert.Equal(0, Count(typeof(DragonSavedEffect)));
		// Column x = 5 holds no block, and the test expects the dragon no longer stranded there.
		dragon.transform.position = new Vector3(5, 1, 0);
		Assert.False(dragon.IsStranded);
		Tap("0,3", "OnCollisionEnter", new Collision(GameObject.Find("Floor")));
		Level.Run(0.1f);
		// Uses the stub's == so that a destroyed dragon compares equal to null.
		Assert.True(dragon == null);
		Assert.Equal(1, Count(typeof(DragonSavedEffect)));
		Assert.Equal(1, Count(typeof(ScoreAddition)));
	}

	[Fact]
	public void ScorePopupsAddToTheStoredTotalThatCarriesIntoTheNextLevel()
	{
		// Worked total: stored 5 + 10 for the popup of the two-block R group + 100 for the dragon
		// = 115; Run(2) lets both popups start and expire.
		PlayerPrefs.SetInt("DragonRescue3D.Score", 5);
		Level.Build(1, "D.", "RR");
		Level.Run(0.1f);
		Tap("0,1");
		Tap("0,2", "OnCollisionEnter", new Collision(GameObject.Find("Floor")));
		Level.Run(2);
		Assert.Equal(115, PlayerPrefs.GetInt("DragonRescue3D.Score"));
		Assert.Equal("115", Text(typeof(ScoreBoard)));
		Level.Build(2, "R");
		Level.Run(0.1f);
		Assert.Equal("115", Text(typeof(ScoreBoard)));
	}

	[Fact]
	public void LevelSucceedsFourSecondsAfterTheLastClearOnceTheDragonsAreSaved()
	{
		// Builds the highest unlocked level so that winning must unlock the one after it.
		int next = GameData.Instance.unlockNow + 1;
		GamePlayManager manager = Level.Build(next - 1, "D....", "RRBBG");
		Level.Run(0.1f);
		// Clears the B pair; the lone G at 4,1 forms no group and is left.
		Tap("2,1");
		Level.Run(3.5f);
		// The last clear; the message must appear only after 1 s plus the later 3 s, four seconds
		// in all.
		Tap("0,1");
		Level.Run(1);
		Tap("0,2", "OnCollisionEnter", new Collision(GameObject.Find("Floor")));
		Assert.Equal(0, Count(typeof(EndLvlMsg)));
		Level.Run(3);
		EndLvlMsg msg = (EndLvlMsg)Object.FindObjectOfType(typeof(EndLvlMsg));
		Assert.Equal("关卡完成!\n 所有幼龙被拯救!", Text(typeof(EndLvlMsg)));
		Assert.True(msg.audio.isPlaying);
		Assert.Same(msg._levelComplete, msg.audio.clip);
		Assert.True(msg.NextLevelBtn.activeSelf);
		Assert.False(msg.RestartLevelBtn.activeSelf);
		Assert.False(manager.audio.isPlaying);
		Assert.True(GameData.Instance.isUnlock(next));

		// A status check after the level has ended must not add a second message.
		manager.UpdateStatus();
		Level.Run(5);
		Assert.Equal(1, Count(typeof(EndLvlMsg)));
	}

	[Fact]
	public void LevelFailsWhenNoGroupAndNoRocketRemain()
	{
		// R and B are single blocks, so no group remains; only the Rocket keeps the level from
		// failing.
		GamePlayManager manager = Level.Build(1, "D", "R", "B");
		manager.Rocket = new GameObject("Rocket");
		Level.Run(0.1f);
		manager.UpdateStatus();
		Level.Run(5);
		Assert.Equal(0, Count(typeof(EndLvlMsg)));
		// The destroy takes effect only at the end of the next frame, inside the following
		// five-second run.
		Object.Destroy(manager.Rocket);
		manager.UpdateStatus();
		Level.Run(5);
		EndLvlMsg msg = (EndLvlMsg)Object.FindObjectOfType(typeof(EndLvlMsg));
		Assert.Equal("游戏结束!\n1只龙没有获救", Text(typeof(EndLvlMsg)));
		Assert.Same(msg._levelFailed, msg.audio.clip);
		Assert.True(msg.RestartLevelBtn.activeSelf);
		Assert.False(msg.NextLevelBtn.activeSelf);
	}

	[Fact]
	public void UnlockProgressOnlyRises()
	{
		int now = GameData.Instance.unlockNow;
		Assert.True(GameData.Instance.isUnlock(now));
		Assert.False(GameData.Instance.isUnlock(now + 1));
		// Unlocking the current level raises progress by one and stores it under "level"; the
		// lower call after it must change nothing.
		GameData.Instance.setUnlock(now);
		Assert.True(GameData.Instance.isUnlock(now + 1));
		Assert.Equal(now + 1, PlayerPrefs.GetInt("level"));
		GameData.Instance.setUnlock(now - 1);
		Assert.Equal(now + 1, GameData.Instance.unlockNow);
	}

	[Fact]
	public void LevelSelectHidesUnlockedLocksAndShowsTheTipForTwoSeconds()
	{
		int unlocked = GameData.Instance.unlockNow;
		LevelUnlock levelUnlock = new GameObject("LevelUnlock").AddComponent<LevelUnlock>();
		// One lock per level up to the highest unlocked one; that lock must stay shown while the
		// one below it is hidden.
		levelUnlock.unlockTex = new GameObject[unlocked + 1];
		for (int i = 0; i <= unlocked; i++)
		{
			levelUnlock.unlockTex[i] = new GameObject("Lock" + i);
		}
		levelUnlock.unlockTips = new GameObject("Tips");
		levelUnlock.unlockTips.SetActive(false);
		Level.Run(0.1f);
		Assert.False(levelUnlock.unlockTex[unlocked - 1].activeSelf);
		Assert.True(levelUnlock.unlockTex[unlocked].activeSelf);
		levelUnlock.ShowLock();
		// After ShowLock the tip must still be shown at 1.5 s and be hidden by 2.5 s.
		Level.Run(1.5f);
		Assert.True(levelUnlock.unlockTips.activeSelf);
		Level.Run(1);
		Assert.False(levelUnlock.unlockTips.activeSelf);
	}

	[Fact]
	public void ButtonGrowsAndSoundsOnHoverAndRestoresOnExit()
	{
		GameObject button = new GameObject("Button");
		button.AddComponent<AudioSource>();
		button.AddComponent<BtnHover>();
		button.SendMessage("OnMouseEnter");
		Assert.True(button.GetComponent<AudioSource>().isPlaying);
		// 1.1 is compared to four decimal places because of float rounding.
		Assert.Equal(1.1f, button.transform.localScale.x, 4);
		button.SendMessage("OnMouseExit");
		Assert.Equal(1f, button.transform.localScale.x);
	}

	[Fact]
	public void SavedEffectRisesAndIsGoneAfterThreeSeconds()
	{
		GameObject prefab = Engine.Prefab("Saved");
		prefab.AddComponent<DragonSavedEffect>();
		// Awake runs only in the clone, since the prefab is out of the scene; Run(0.2f) is two
		// frames, after which y must be 0.1.
		GameObject effect = (GameObject)Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
		Level.Run(0.2f);
		Assert.Equal(0.1f, effect.transform.position.y, 4);
		Level.Run(3);
		Assert.True(effect == null);
	}

	[Fact]
	public void BlockIsMovingWhileItsRigidbodyIsAwake()
	{
		Level.Build(1, "R");
		DestructibleBlock block = GameObject.Find("0,1").GetComponent<DestructibleBlock>();
		Assert.False(block.IsMoving);
		// In the stub a body counts as asleep only at zero velocity, so any nonzero velocity makes
		// the block move.
		block.rigidbody.velocity = Vector3.down;
		Assert.True(block.IsMoving);
	}

	[Fact]
	public void BackgroundAndContainerLockTheirObjectOnStart()
	{
		Background background = new GameObject("Background").AddComponent<Background>();
		Container container = new GameObject("Container").AddComponent<Container>();
		Level.Run(0.1f);
		// Masks the flags so that other flags on the object do not affect the check.
		Assert.Equal(HideFlags.NotEditable, background.gameObject.hideFlags & HideFlags.NotEditable);
		Assert.Equal(HideFlags.NotEditable, container.gameObject.hideFlags & HideFlags.NotEditable);
	}
}
