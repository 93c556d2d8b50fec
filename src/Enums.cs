/// <summary>
/// Explicit values start at one, so a zero cast matches no screen.
/// </summary>
public enum UIScreen {
	Splash = 1,
	GameScene = 2
};

/// <summary>
/// Passed to the asset manager as an int, so these values must stay stable.
/// </summary>
public enum UIScreenResolution {
	iPhone = 1,
	iPhoneRetina = 2,
	iPad = 3,
	iPadRetina = 4,
	GalaxyTab = 5,
	GalaxyS3 = 6,
	GalaxyS2 = 7,
	MotorolaRacer = 8,
	iPhoneRetina5 = 9,
	FreeAspect = 10
}

/// <summary>
/// Passed to the asset manager as its number of atlases; the game scene has one.
/// </summary>
public enum UIScreenPriority {
	High = 1
}

public enum ScreenFont {
	PropellerHead60 = 1,
	PropellerHead86 = 2
};

public enum AudioClipItem {
	ScreenTransition,
	Fly,
	Die,
	Hit,
	Point
}

/// <summary>
/// Compared with Obstacle.Direction; an up-going pillar is flipped.
/// </summary>
public enum ObstacleDirection {
	Down = 0,
	Up = 1
}

public enum PixelPerfectState {
	On,
	Off,
	Nothing
}

public enum PixelPerfectMode {
	CameraMode,
	ObjectMode
}

/// <summary>
/// Used as the source and target in scene navigation events.
/// </summary>
public enum Scene {
	SplashScene = 1,
	GameScene = 2
}
