using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does what the scene and the prefabs hold in the engine: makes the ads object at start, then
/// builds level 1 and wires the scripts' fields. The example and the tests both start here.
/// </summary>
public static class Level {

	public static void Start() {
		// Build is handed to the engine before the first load. The restart test expects a new
		// Controler afterwards, so Build runs on every load, not once.
		Engine.Boot(Build);
		// The ads object is made outside Build, so level loads do not add more of it.
		AdsAPI ads = new GameObject("Ads").AddComponent<AdsAPI>();
		ads.heyZapID = "example-publisher-id";
		ads.rewardedVideoAds = true;
		ads.showTestMenu = true;
		Engine.Load(1);
	}

	static void Build(int level) {
		// Every load makes a new spawner and a new canvas template. The reload test still expects
		// only one live DontDestroy.
		new GameObject("CanvasSpawner").AddComponent<InstantiateCanvasAtStart>().canvasAndManagers = CanvasAndManagers();

		GameObject camera = new GameObject("MainCamera") { tag = "MainCamera" };
		// x 510 matches the player's x. With follow.distance 300, z -300 puts the camera its
		// follow distance behind the player at z 0.
		camera.transform.position = new Vector3(510, 145, -300);
		GameObject giftCollection = Child(camera, "GiftCollection");
		// Collected gifts are parented to the camera, so this point moves with the view.
		giftCollection.transform.localPosition = new Vector3(0, 60, 200);

		GameObject player = new GameObject("Player") { tag = "Player" };
		player.transform.position = new Vector3(510, 0, 0);
		Controler controler = player.AddComponent<Controler>();
		// CharacterController is a Collider, so this is what "hit" finds on the "Player" tag.
		controler.gamePlayer = player.AddComponent<CharacterController>();
		// The tests read this back as the speed slider's maximum.
		controler.maxSpeed = 1000;
		controler.autoAcceleration = true;
		controler.camera = camera;
		controler.giftCollection = giftCollection;
		controler.snowParticles = Child(player, "SnowParticles").AddComponent<ParticleSystem>();
		controler.snowFlakeParticles1 = Child(player, "SnowFlakes1").AddComponent<ParticleEmitter>();
		controler.snowFlakeParticles2 = Child(player, "SnowFlakes2").AddComponent<ParticleEmitter>();
		player.AddComponent<Animator>();
		player.AddComponent<SantaAnimations>();
		Child(player, "Board").AddComponent<KeepAtZero>();

		SmoothFollow follow = camera.AddComponent<SmoothFollow>();
		follow.target = player;
		follow.distance = 300;

		GameObject gift = new GameObject("Gift");
		gift.AddComponent<Collider>();
		gift.AddComponent<DestroyGifts>();
		// As a prefab the gift is not counted among live objects. The gift test expects zero
		// DestroyGifts before the first spawn.
		Engine.Prefab(gift);
		GameObject spawner = new GameObject("GiftSpawner");
		spawner.transform.position = new Vector3(510, 0, 5550);
		CollectablesGenrator generator = spawner.AddComponent<CollectablesGenrator>();
		generator.player = player;
		// All 21 entries are the same template, so whichever entry the generator uses gives the
		// same gift.
		generator.gifts = Enumerable.Repeat(gift, 21).ToArray();
		generator.generationPoint = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			generator.generationPoint[i] = Child(spawner, "GenerationPoint" + i);
			// 130 * i - 130 gives local x -130, 0 and 130, which is world x 380, 510 and 640.
			generator.generationPoint[i].transform.localPosition = new Vector3(130 * i - 130, 20, 0);
		}

		GameObject segment = new GameObject("RoadSegment");
		// The end point is 10000 ahead of the segment's origin. The road test expects segments at
		// z 10000 and then 20000, and the end point at 30000.
		Child(segment, "EndPoint").transform.localPosition = new Vector3(0, 0, 10000);
		Engine.Prefab(segment);
		GameObject road = new GameObject("SegmentTrigger");
		road.AddComponent<Collider>();
		SegmentGenerator segments = road.AddComponent<SegmentGenerator>();
		segments.roadSegment = segment;
		segments.endPointPosition = Child(road, "EndPoint");
		// This sets the world position, so the first segment starts at z 10000 on the player's
		// line.
		segments.endPointPosition.transform.position = new Vector3(510, 0, 10000);
		GameObject terrain = new GameObject("Terrain");
		GameObject terrainEnd = new GameObject("TerrainEnd");
		terrainEnd.AddComponent<Collider>();
		terrainEnd.AddComponent<DeletePreviousSegment>().currentTerrain = terrain;

		GameObject obstacle = new GameObject("Obstacle");
		obstacle.transform.position = new Vector3(510, 0, 3000);
		obstacle.AddComponent<Collider>();
		obstacle.AddComponent<ObstacleCollision>();

		// "hit X giftDestroyer" looks up this exact tag.
		new GameObject("GiftDestroyer") { tag = "giftDestroyer" }.AddComponent<Collider>();
	}

	// The canvas-and-managers prefab: the managers, the eight panels (all off), the HUD's slider and
	// texts, the sound sources with their clips and the two off-buttons.
	static GameObject CanvasAndManagers() {
		GameObject canvas = new GameObject("CanvasAndManagers");
		canvas.AddComponent<DontDestroy>();
		canvas.AddComponent<GameManager>();
		GUIManager gui = canvas.AddComponent<GUIManager>();
		ScoreManager score = canvas.AddComponent<ScoreManager>();
		SoundManager sound = canvas.AddComponent<SoundManager>();

		gui.mainMenuObj = Panel(canvas, "MainMenu");
		gui.gameHUDObj = Panel(canvas, "HUD");
		gui.levelsObj = Panel(canvas, "Levels");
		gui.pauseObj = Panel(canvas, "Pause");
		gui.gameOverObj = Panel(canvas, "GameOver");
		gui.levelCompleteObj = Panel(canvas, "LevelComplete");
		gui.howToPlayObj = Panel(canvas, "HowToPlay");
		gui.quitObj = Panel(canvas, "Quit");
		gui.speedIndicator = Child(gui.gameHUDObj, "SpeedIndicator").AddComponent<Slider>();

		score.showScore = Child(gui.gameHUDObj, "Score").AddComponent<Text>();
		score.giftCollected = Child(gui.gameHUDObj, "Gifts").AddComponent<Text>();
		score.showScoreOnPause = Child(gui.pauseObj, "Score").AddComponent<Text>();
		score.showScoreOnGameOver = Child(gui.gameOverObj, "Score").AddComponent<Text>();
		score.showHighScoreOnGameOver = Child(gui.gameOverObj, "HighScore").AddComponent<Text>();
		score.showTotalScoreOnGameOver = Child(gui.gameOverObj, "TotalScore").AddComponent<Text>();

		sound.s1 = new[] { Child(canvas, "Effects").AddComponent<AudioSource>() };
		sound.m1 = new[] { Child(canvas, "MenuMusic").AddComponent<AudioSource>(), Child(canvas, "GameMusic").AddComponent<AudioSource>() };
		// The tests and State read these names back from the sources' clips.
		sound.c1 = new[] { "GiftCollected", "SantaCollision", "Effect2", "Effect3", "MenuTrack", "GameTrack" }
			.Select(name => new AudioClip { name = name }).ToArray();
		sound.soundOffButton = Child(gui.mainMenuObj, "SoundOffButton");
		sound.musciOffButton = Child(gui.mainMenuObj, "MusicOffButton");

		// This stays a template and is handed to the spawner in Build.
		Engine.Prefab(canvas);
		return canvas;
	}

	static GameObject Panel(GameObject canvas, string name) {
		GameObject panel = Child(canvas, name);
		// Panels start off, so State lists only the panels the GUIManager turns on.
		panel.SetActive(false);
		return panel;
	}

	static GameObject Child(GameObject parent, string name) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		// Parenting keeps the world position. Without this reset, a child of the camera would sit
		// at local (-510, -145, 300) instead of on its parent.
		child.transform.localPosition = Vector3.zero;
		return child;
	}
}
