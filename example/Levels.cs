// Part of the start, playing the engine's part: builds the objects of the game's two levels, with
// their inspector values, as the scenes would hold them (the scenes themselves are not written).
using UnityEngine;

/// <summary>
/// Level 1 is the splash, level 2 the game; each object is named after what it holds, so that
/// GameObject.Find reaches it.
/// </summary>
public static class Levels {
	#region Levels

	public static void Build(int level) {
		if (level == (int)Scene.SplashScene) {
			BuildSplash();
		} else if (level == (int)Scene.GameScene) {
			BuildGame();
		}
	}

	private static void BuildSplash() {
		OnlineGameManager onlineGameManager = New<OnlineGameManager>("OnlineGameManager");
		New<ScreenAssetManager>("ScreenAssetManager");
		SplashSceneController splashSceneController = New<SplashSceneController>("SplashSceneController");
		splashSceneController.SplashScreenGameObject = Panel("SplashScreen");

		AppController appController = New<AppController>("AppController");
		appController.OnlineGameManager = onlineGameManager;
		appController.SplashSceneController = splashSceneController;
	}

	private static void BuildGame() {
		GameSceneController gameSceneController = New<GameSceneController>("GameSceneController");

		Camera mainCamera = New<Camera>("Main Camera");
		mainCamera.tag = "MainCamera";
		mainCamera.transform.position = new Vector3(0f, 2f, -10f);
		New<Camera>("UI Camera").gameObject.AddComponent<CameraPixelPerfect>();
		UIViewport adViewport = New<Camera>("Ad Camera").gameObject.AddComponent<UIViewport>();
		adViewport.topLeft = New<Transform>("AdTopLeft");
		adViewport.topLeft.position = new Vector3(-4f, 7f, 0f);
		adViewport.bottomRight = New<Transform>("AdBottomRight");
		adViewport.bottomRight.position = new Vector3(4f, 5.5f, 0f);

		OffsetScroller background = Scrolling<OffsetScroller>("Background");
		background.scrollSpeed = 0.05f;
		FooterAnimationController footer = Scrolling<FooterAnimationController>("Footer");

		AdvertisementController advertisement = New<AdvertisementController>("Advertisement");
		advertisement.gameObject.AddComponent<ModelPixelPerfect>();
		advertisement.AdInitialPosition = new Vector3(600f, 0f, 0f);
		advertisement.AdEndPosition = new Vector3(-600f, 0f, 0f);
		advertisement.AdScrollSpeed = 0.5f;
		advertisement.DelayBetweenAds = 3f;
		advertisement.AdvertisementGameObjects = new GameObject[] { Panel("Ad1"), Panel("Ad2") };
		foreach (GameObject ad in advertisement.AdvertisementGameObjects) {
			ad.SetActive(true);
			ad.transform.localPosition = advertisement.AdInitialPosition;
		}

		AudioController audioController = New<AudioController>("AudioController");
		audioController.gameObject.AddComponent<AudioSource>();
		audioController.Fly = Clip("Fly");
		audioController.Hit = Clip("Hit");
		audioController.Die = Clip("Die");
		audioController.Point = Clip("Point");
		audioController.ScreenTransition = Clip("ScreenTransition");

		FadeScreenController fadeScreenController = New<FadeScreenController>("FadeScreenController");
		fadeScreenController.flashPanel = Panel("FlashPanel");
		fadeScreenController.fadePanel = Panel("FadePanel");

		MainMenuController mainMenuController = New<MainMenuController>("MainMenuController");
		mainMenuController.MenuPanelGameObject = Panel("MenuPanel");
		GetReadyController getReadyController = New<GetReadyController>("GetReadyController");
		getReadyController.GetReadyGameObject = Panel("GetReadyPrompt");
		HudController hudController = New<HudController>("HudController");
		hudController.HUDPanelGameObject = Panel("HUDPanel");
		hudController.ScoreLabel = New<UILabel>("ScoreLabel");

		GameController gameController = New<GameController>("GameController");
		gameController.FooterAnimationController = footer;
		gameController.PropellerHeadController = BuildPropellerHead();
		gameController.ObstacleController = BuildObstacles();
		gameController.HudController = hudController;
		gameController.WayPointController = Trigger<WayPointController>("WayPoint", "Waypoint", new Vector3(-1.5f, 8f, 0f), new Vector2(0.1f, 1f));
		gameController.AudioController = audioController;
		gameController.FadeScreenController = fadeScreenController;

		// The sky above the highest gap and the ground at the floor.
		Trigger<Transform>("OuterSky", "OuterSky", new Vector3(0f, 8f, 0f), new Vector2(30f, 2f));
		Trigger<Transform>("Ground", "Boundary", new Vector3(0f, -3.5f, 0f), new Vector2(30f, 1f));

		GameOverController gameOverController = New<GameOverController>("GameOverController");
		gameOverController.GameOverPanelGameObject = Panel("GameOverPanel");
		gameOverController.GameOverTitleGameObject = Panel("GameOverTitle");
		gameOverController.GameOverTitleGameObject.transform.localPosition = new Vector3(0f, 300f, 0f);
		gameOverController.ScoreCardGameObject = Panel("ScoreCard");
		gameOverController.PlayButtonGameObject = Panel("PlayButton");
		gameOverController.LeaderboardButtonGameObject = Panel("LeaderboardButton");
		gameOverController.GoldMedalGameObject = Panel("GoldMedal");
		gameOverController.SilverMedalGameObject = Panel("SilverMedal");
		gameOverController.BronzeMedalGameObject = Panel("BronzeMedal");
		gameOverController.CurrentScoreLabel = New<UILabel>("CurrentScoreLabel");
		gameOverController.BestScoreLabel = New<UILabel>("BestScoreLabel");

		gameSceneController.background = background.gameObject;
		gameSceneController.MainMenuController = mainMenuController;
		gameSceneController.GameController = gameController;
		gameSceneController.GameOverController = gameOverController;
		gameSceneController.GetReadyController = getReadyController;
		gameSceneController.PropellerHeadController = gameController.PropellerHeadController;
		gameSceneController.ObstacleController = gameController.ObstacleController;
		// The app-level manager that the splash level keeps.
		gameSceneController.OnlineGameManager = OnlineGameManager.GetSharedInstance();
		gameSceneController.AudioController = audioController;
		gameSceneController.FadeScreenController = fadeScreenController;
	}

	/// <summary>
	/// The head bobs into place while the prompt shows and noses down when it crashes; taps keep it
	/// between the ground and the sky.
	/// </summary>
	private static PropellerHeadController BuildPropellerHead() {
		PropellerHeadController propellerHead = Trigger<PropellerHeadController>("PropellerHead", "Player", new Vector3(-1.5f, 2f, 0f), new Vector2(0.5f, 0.5f));
		propellerHead.PropellerHeadGameObject = propellerHead.gameObject;
		propellerHead.IntialForce = 0.5f;
		propellerHead.ForcePerTap = 0.5f;
		propellerHead.FallAccelaration = 3f;
		propellerHead.InitialPosition = propellerHead.transform.position;
		propellerHead.gameObject.AddComponent<Animator>();

		TweenPosition bob = propellerHead.gameObject.AddComponent<TweenPosition>();
		bob.from = new Vector3(-1.5f, 2.3f, 0f);
		bob.to = propellerHead.InitialPosition;
		bob.duration = 0.5f;
		bob.enabled = false;
		TweenRotation noseDive = propellerHead.gameObject.AddComponent<TweenRotation>();
		noseDive.to = new Vector3(0f, 0f, -90f);
		noseDive.enabled = false;
		return propellerHead;
	}

	/// <summary>
	/// Pillars six units long, so the gap between a pair is two units at the start.
	/// </summary>
	private static ObstacleController BuildObstacles() {
		ObstacleController obstacleController = New<ObstacleController>("ObstacleController");
		obstacleController.ObstaclePool = obstacleController.gameObject.AddComponent<ObstaclePool>();

		GameObject pillar = Engine.NewPrefab("Pillar");
		pillar.tag = "Obstacle";
		pillar.AddComponent<Obstacle>().PillarGameObject = pillar;
		pillar.AddComponent<BoxCollider2D>().size = new Vector2(1f, 6f);
		obstacleController.ObstaclePool.ObstaclePrefab = pillar;
		return obstacleController;
	}

	#endregion

	#region Objects

	private static T New<T>(string name) where T : Component {
		GameObject gameObject = new GameObject(name);
		return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
	}

	/// <summary>
	/// A panel starts hidden until its controller shows it.
	/// </summary>
	private static GameObject Panel(string name) {
		GameObject panel = new GameObject(name);
		panel.SetActive(false);
		return panel;
	}

	private static T Trigger<T>(string name, string tag, Vector3 position, Vector2 size) where T : Component {
		T component = New<T>(name);
		component.tag = tag;
		component.transform.position = position;
		component.gameObject.AddComponent<BoxCollider2D>().size = size;
		return component;
	}

	private static T Scrolling<T>(string name) where T : Component {
		T component = New<T>(name);
		component.gameObject.AddComponent<Renderer>().sharedMaterial = new Material();
		return component;
	}

	private static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	#endregion
}
