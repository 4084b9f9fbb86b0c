using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's world and the scripts' singletons are static, as in one run of the game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the example does and plays it with the example's commands.
/// </summary>
public class GameTests {

	static void Start(params string[] commands) {
		Level.Start();
		Do(commands);
	}

	static void Do(params string[] commands) {
		foreach (string command in commands) Program.Do(command);
	}

	// What the commands print: the ads, share sheet, URL and log lines.
	static string Printed(params string[] commands) {
		// The console is restored even when a command throws, so later output still shows.
		TextWriter console = System.Console.Out;
		var printed = new StringWriter();
		System.Console.SetOut(printed);
		try { Do(commands); } finally { System.Console.SetOut(console); }
		return printed.ToString();
	}

	/// <summary>
	/// Field 1 of the state line is the "panels: ..." part.
	/// </summary>
	static string Panels() { return Program.State().Split(" | ")[1]; }
	static GameManager.MainStates State() { return GameManager.Instance.mainstate; }
	static Controler Rider() { return Controler.Instance; }
	static int Count<T>() { return Object.FindObjectsOfType(typeof(T)).Length; }
	static Animator Animation() { return Rider().GetComponent<Animator>(); }
	static SmoothFollow Follow() { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>(); }
	/// <summary>
	/// This counts occurrences. Splitting "a x b x" by "x" gives three parts, so the count is 2.
	/// </summary>
	static int Matches(string text, string part) { return text.Split(part).Length - 1; }

	[Fact]
	public void MenuThenPlay() {
		Start("run 1");
		Assert.Equal(GameManager.MainStates.MENU, State());
		Assert.Equal("panels: MainMenu", Panels());
		Assert.True(SoundManager.Instance.m1[1].isPlaying);
		Assert.False(Follow().enabled);

		Do("click GUIManager.OnPlay", "run 1");
		Assert.Equal(GameManager.MainStates.GAME, State());
		Assert.Equal("panels: HUD", Panels());
		Assert.True(Follow().enabled);
		Assert.True(Rider().transform.position.z > 0);
		// The camera trails the rider by follow.distance, which is 300.
		Assert.Equal(Rider().transform.position.z - 300, Follow().transform.position.z);
	}

	[Fact]
	public void RideForwardJumpAndSnow() {
		Start("click GUIManager.OnPlay", "run 0.1");
		float z = Rider().transform.position.z;
		Do("run 1");
		Assert.InRange(Rider().transform.position.z - z, 450, 600);
		Assert.Equal(495, Rider().speed);
		Assert.True(Rider().snowParticles.enableEmission);

		Do("jump");
		Assert.True(Rider().transform.position.y > 0);
		Assert.False(Rider().snowParticles.enableEmission);
		Do("run 2");
		Assert.Equal(0, Rider().transform.position.y);
		Assert.True(Rider().snowParticles.enableEmission);

		// A timer just above zero runs out within one 0.02 s frame.
		Rider().snowParticleTimmer = 0.01f;
		Do("run 0.02");
		Assert.False(Rider().snowFlakeParticles1.emit || Rider().snowFlakeParticles2.emit);
		// Once it runs out, the flakes stop and the timer restarts between 60 and 180.
		Assert.InRange(Rider().snowParticleTimmer, 60, 180);
	}

	[Fact]
	public void TiltSteersWithinTheRoad() {
		Start("click GUIManager.OnPlay", "tilt 1", "run 5");
		// The ranges centre on 780 and 240, which is 270 either side of the start at 510. Steering
		// stays within those bounds.
		Assert.InRange(Rider().transform.position.x, 770, 790);
		Do("tilt -1", "run 10");
		Assert.InRange(Rider().transform.position.x, 230, 250);
	}

	[Fact]
	public void BoostAddsSpeedAndAnimates() {
		Start("click GUIManager.OnPlay", "run 3", "key UpArrow");
		Assert.Equal(690, Rider().speed);
		Assert.Equal(1, Animation().GetInteger("Boosting"));
		Assert.Equal(Rider().speed, GUIManager.Instance.speedIndicator.value);
		Assert.Equal(1000, GUIManager.Instance.speedIndicator.maxValue);
		Do("run 2");
		Assert.Equal(0, Animation().GetInteger("Boosting"));
	}

	[Fact]
	public void BoostStopsAboveMaxSpeed() {
		Start("run 0.1");
		// Speed is set directly to probe the limit: a boost at 1000 gives 1200, and a boost at
		// 1200 adds nothing.
		Rider().speed = 1000;
		Do("click ScoreManager.SpeedBoost");
		Assert.Equal(1200, Rider().speed);
		Do("click ScoreManager.SpeedBoost");
		Assert.Equal(1200, Rider().speed);
		Assert.Equal(1, Animation().GetInteger("Boosting"));
	}

	[Fact]
	public void GiftsAppearAheadEverySecond() {
		Start("click GUIManager.OnPlay", "run 0.7");
		Assert.Equal(0, Count<DestroyGifts>());
		// The first gift comes between 0.7 s and 0.9 s of play, then one more each second.
		Do("run 0.2");
		Assert.Equal(1, Count<DestroyGifts>());
		Transform gift = Object.FindObjectOfType<DestroyGifts>().transform;
		Assert.InRange(gift.position.z - Rider().transform.position.z, 5450, 5550);
		Do("run 1");
		Assert.Equal(2, Count<DestroyGifts>());
	}

	[Fact]
	public void NoGiftsAtSpeedFiftyOrLess() {
		Start("run 0.1");
		Rider().speed = 50;
		Do("click GUIManager.OnPlay", "run 3");
		Assert.Equal(0, Count<DestroyGifts>());
	}

	[Fact]
	public void GiftCollectedScoresAndFliesAway() {
		Start("click GUIManager.OnPlay", "run 2");
		DestroyGifts gift = Object.FindObjectOfType<DestroyGifts>();
		Do("hit DestroyGifts");
		Assert.Equal(5, ScoreManager.Instance.score);
		Assert.Equal(1, ScoreManager.Instance.giftCount);
		Assert.Equal("5", ScoreManager.Instance.showScore.text);
		Assert.Equal("1", ScoreManager.Instance.giftCollected.text);
		Assert.Equal("GiftCollected", SoundManager.Instance.s1[0].clip.name);
		Assert.True(SoundManager.Instance.s1[0].isPlaying);
		Assert.Same(Rider().camera.transform, gift.transform.parent);
		Do("run 0.5");
		// A destroyed Unity object compares false, so this checks the gift is gone after 0.5 s.
		Assert.False(gift);

		int left = Count<DestroyGifts>();
		// A gift hit by the giftDestroyer is removed without scoring.
		Do("hit DestroyGifts giftDestroyer");
		Assert.Equal(left - 1, Count<DestroyGifts>());
		Assert.Equal(5, ScoreManager.Instance.score);
	}

	[Fact]
	public void CrashEndsTheGame() {
		Start("click GUIManager.OnPlay", "run 2", "hit DestroyGifts", "hit ObstacleCollision");
		Assert.Equal(1, Animation().GetInteger("Death"));
		Assert.Equal(0, Rider().speed);
		Assert.Equal("SantaCollision", SoundManager.Instance.s1[0].clip.name);
		Assert.Equal("5", ScoreManager.Instance.showHighScoreOnGameOver.text);
		Assert.Equal("5", ScoreManager.Instance.showTotalScoreOnGameOver.text);
		// Right after the crash the state is still GAME. The GameOver panel comes only after "run
		// 2.6".
		Assert.Equal(GameManager.MainStates.GAME, State());
		Do("run 2.6");
		Assert.Equal("panels: GameOver", Panels());

		Do("hit ObstacleCollision giftDestroyer");
		Assert.Equal(0, Count<ObstacleCollision>());
	}

	[Fact]
	public void HighScoreKeptOnlyWhenBeatenAndTotalAddedOncePerGameOver() {
		Start("click GUIManager.OnPlay", "run 1");
		ScoreManager.Instance.score = 10;
		Do("hit ObstacleCollision", "click GUIManager.OnRestart", "run 1");
		ScoreManager.Instance.score = 4;
		Do("hit ObstacleCollision");
		// The high score stays 10 because 4 is lower. The total is 10 + 4 = 14, added once per
		// game over.
		Assert.Equal(10, PlayerPrefs.GetInt("highScore"));
		Assert.Equal(14, PlayerPrefs.GetInt("totalScore"));
		Assert.Equal("4", ScoreManager.Instance.showScoreOnGameOver.text);
	}

	[Fact]
	public void PauseAndResume() {
		Start("click GUIManager.OnPlay", "run 1", "hit DestroyGifts", "click GUIManager.OnPause");
		Assert.Equal("panels: Pause", Panels());
		Assert.Equal("5", ScoreManager.Instance.showScoreOnPause.text);
		Assert.Equal(0, Time.timeScale);
		float z = Rider().transform.position.z;
		// With timeScale 0 the rider does not move during the run.
		Do("run 1");
		Assert.Equal(z, Rider().transform.position.z);

		Do("click GUIManager.OnResume");
		Assert.Equal("panels: HUD", Panels());
		Assert.Equal(1, Time.timeScale);
		Do("key Escape");
		Assert.Equal(GameManager.MainStates.PAUSE, State());
		Assert.Equal(0, Time.timeScale);
		Do("key Escape");
		Assert.Equal(GameManager.MainStates.GAME, State());
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void RestartAndMenuReloadTheLevel() {
		Start("click GUIManager.OnPlay", "run 1", "hit DestroyGifts", "hit ObstacleCollision", "run 2.5");
		Controler crashed = Rider();
		Do("click GUIManager.OnRestart");
		Assert.NotSame(crashed, Rider());
		Assert.Equal(600, Rider().speed);
		Assert.Equal(0, ScoreManager.Instance.score);
		Assert.Equal(0, ScoreManager.Instance.giftCount);
		Assert.Equal("panels: HUD", Panels());
		Do("run 1");
		Assert.True(Rider().transform.position.z > 0);

		Do("click GUIManager.OnPause", "click GUIManager.OnMenu", "run 1");
		Assert.Equal("panels: MainMenu", Panels());
		Assert.False(GUIManager.Instance.playGame);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Rider().transform.position.z);
	}

	[Fact]
	public void QuitAndHowToPlay() {
		Start("key Escape");
		Assert.Equal("panels: Quit", Panels());
		Do("key Escape");
		Assert.Equal("panels: MainMenu", Panels());
		Do("click GUIManager.OnQuit");
		Assert.Equal("panels: Quit", Panels());
		Do("click GUIManager.QuitNo");
		Assert.Equal("panels: MainMenu", Panels());

		Do("click GUIManager.OnHowToPlay");
		Assert.Equal("panels: HowToPlay", Panels());
		Do("key Escape");
		Assert.Equal(GameManager.MainStates.MENU, State());
		// The state is set directly, and one frame lets the GUI show the Levels panel.
		GameManager.Instance.mainstate = GameManager.MainStates.LEVELS;
		Do("run 0.02");
		Assert.Equal("panels: Levels", Panels());
		Do("key Escape");
		Assert.Equal(GameManager.MainStates.MENU, State());
		Do("click GUIManager.StartLevel");
		Assert.Equal("panels: HUD", Panels());

		Do("click GUIManager.QuitYes");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void SoundAndMusicSwitches() {
		Start("run 0.1");
		SoundManager sound = SoundManager.Instance;
		Assert.False(sound.s1[0].mute || sound.m1[0].mute || sound.soundOffButton.activeSelf || sound.musciOffButton.activeSelf);

		Do("click SoundManager.SoundON");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.True(sound.s1[0].mute && sound.soundOffButton.activeSelf);
		Assert.False(sound.m1[0].mute);
		Do("click SoundManager.SoundOFF");
		Assert.False(sound.s1[0].mute || sound.soundOffButton.activeSelf);

		Do("click SoundManager.MusicON");
		Assert.True(sound.m1[0].mute && sound.m1[1].mute && sound.musciOffButton.activeSelf);
		Assert.False(sound.s1[0].mute);
		Do("click SoundManager.SoundON", "click SoundManager.MusicOFF");
		Assert.False(sound.m1[1].mute || sound.musciOffButton.activeSelf);
		Assert.True(sound.s1[0].mute);
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
	}

	[Fact]
	public void SavedSwitchesAreAppliedAtStart() {
		Level.Start();
		PlayerPrefs.SetInt("sound", 0);
		Do("run 0.1");
		Assert.True(SoundManager.Instance.s1[0].mute);
		Assert.False(SoundManager.Instance.m1[0].mute);

		Level.Start();
		PlayerPrefs.SetInt("music", 0);
		Do("run 0.1");
		Assert.True(SoundManager.Instance.m1[1].mute);
		Assert.False(SoundManager.Instance.s1[0].mute);
	}

	[Fact]
	public void OneMusicTrackAtATime() {
		Start("run 0.1");
		AudioSource[] music = SoundManager.Instance.m1;
		Do("click SoundManager.PlayMenuMusic");
		Assert.True(music[0].isPlaying);
		Assert.False(music[1].isPlaying);
		Assert.Equal("MenuTrack", music[0].clip.name);

		Do("click SoundManager.PlayGameMusic");
		Assert.False(music[0].isPlaying);
		Assert.Equal("GameTrack", music[1].clip.name);
		// The chained assignment keeps a reference to check that OnPlay leaves the clip already on
		// the game music source.
		AudioClip playing = music[1].clip = new AudioClip { name = "Playing" };
		Do("click GUIManager.OnPlay");
		Assert.Same(playing, music[1].clip);
	}

	[Fact]
	public void AdsStartFetchAndShow() {
		Level.Start();
		// Start-up prints before 2.9 s, with nothing fetched yet. The interstitial is fetched by
		// 3.1 s and the rewarded video by 5.1 s.
		string printed = Printed("run 2.9");
		Assert.Contains("Heyzap: started with id example-publisher-id", printed);
		Assert.DoesNotContain("fetched", printed);
		Assert.Contains("interstitial fetched", Printed("run 0.2"));
		Assert.Contains("rewarded video fetched", Printed("run 2"));
		Assert.Contains("banner shown at the bottom", Printed("click AdsAPI.HeyZapShowBanner"));
		Assert.Contains("banner hidden", Printed("click AdsAPI.HeyZapHideBanner"));
		Assert.Contains("mediation test suite shown", Printed("gui Show Mediation"));
		Assert.Contains("interstitial shown", Printed("gui Show Interstitial"));
	}

	[Fact]
	public void RewardedVideoOnlyOnlineAndWhenFetched() {
		// At 5.1 s the rewarded video is already fetched, but with the network off it is not
		// shown.
		Start("run 5.1", "net off");
		Assert.DoesNotContain("shown", Printed("click AdsAPI.HeyZapShowIncentivizedVideo"));
		Do("net on");
		Assert.Contains("rewarded video shown", Printed("click AdsAPI.HeyZapShowIncentivizedVideo"));
		// A shown video is used up, so a second show prints nothing.
		Assert.DoesNotContain("shown", Printed("click AdsAPI.HeyZapShowIncentivizedVideo"));
	}

	[Fact]
	public void InterstitialOnEverySecondPauseAndByTheGameOverCount() {
		Start("click GUIManager.OnPlay", "run 1");
		// Escapes alternate pause and resume. Pauses 1 and 2 give one interstitial, and pauses 3
		// and 4 give a second.
		string pauses = Printed("key Escape", "key Escape", "key Escape", "key Escape");
		Assert.Equal(1, Matches(pauses, "interstitial shown"));
		Assert.Equal(2, Matches(pauses + Printed("key Escape", "key Escape", "key Escape"), "interstitial shown"));

		// This eighth Escape resumes play before the crashes.
		Do("key Escape");
		// Over three game overs in a row, only the second shows an interstitial.
		Assert.Equal(0, Matches(Printed("hit ObstacleCollision", "run 2.5"), "interstitial shown"));
		Assert.Equal(1, Matches(Printed("hit ObstacleCollision", "run 2.5"), "interstitial shown"));
		Assert.Equal(0, Matches(Printed("hit ObstacleCollision", "run 2.5"), "interstitial shown"));
	}

	[Fact]
	public void ShareAndMoreApps() {
		Start("click GUIManager.OnPlay", "run 1", "hit DestroyGifts");
		Assert.Contains("Share sheet: ", Printed("click GUIManager.OnShare"));
		Assert.Contains("I scored 5 in", Printed("click GUIManager.scoreShare"));
		Assert.Contains("Open URL: https://play.google.com/store/apps/developer", Printed("click GUIManager.OnMoreApps"));
	}

	[Fact]
	public void EndlessRoadAndOneCanvasAcrossReloads() {
		Start("click GUIManager.OnPlay", "hit SegmentGenerator");
		GameObject segment = SegmentGenerator.Instance.currentSegment;
		Assert.Equal("RoadSegment(Clone)", segment.name);
		Assert.Equal(10000, segment.transform.position.z);
		Do("hit SegmentGenerator");
		Assert.Equal(20000, SegmentGenerator.Instance.currentSegment.transform.position.z);
		Assert.Equal(30000, SegmentGenerator.Instance.endPointPosition.transform.position.z);
		GameObject terrain = Object.FindObjectOfType<DeletePreviousSegment>().currentTerrain;
		Do("hit DeletePreviousSegment");
		Assert.False(terrain);

		Do("click GUIManager.OnRestart", "click GUIManager.OnMenu");
		Assert.Equal(1, Count<DontDestroy>());
		Assert.Equal(1, Count<GUIManager>());
		// A second copy of the template is made live. After one frame only one DontDestroy
		// remains.
		Object.Instantiate(Object.FindObjectOfType<InstantiateCanvasAtStart>().canvasAndManagers);
		Do("run 0.02");
		Assert.Equal(1, Count<DontDestroy>());
	}

	[Fact]
	public void TimeString() {
		Start("run 0.02");
		ScoreManager score = ScoreManager.Instance;
		// 125 s is 2 min 5 s, shown as "02:05". 754 s is 12 min 34 s.
		Assert.Equal("02:05", score.GetTimeString(125));
		Assert.Equal("00:59", score.GetTimeString(59));
		Assert.Equal("10:05", score.GetTimeString(605));
		Assert.Equal("12:34", score.GetTimeString(754));
	}
}
