/*
 * Boots the app through Play and checks start-up. Saved settings are read and sign-in is
 * requested. The splash scene shows, then frees its resolution atlas and hands over to the game
 * scene. The game scene points its reference atlas and fonts at the assets for the screen height.
 */
using com.jaldemex.PropellerHead;
using UnityEngine;
using Xunit;

public class StartUpTests {
	[Fact]
	public void TheStartReadsTheSettingsAndAsksForSignIn() {
		Play.NewDataFolder();
		PersistenceManager.SaveGameSettings(new GameSettings { MusicVolume = 0.25f, SfxVolume = 0.75f });

		// The settings are saved before booting, so the 0.25 music volume checked below has to be
		// read at start-up.
		string output = Play.Output(() => Play.Boot(keepData: true));

		Assert.Equal(0.25f, AppController.GetSharedInstance().GameSettings.MusicVolume);
		Assert.Contains("signed in as", output);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void TheSplashShowsTheAtlasOfTheScreenFreesItAndHandsOnToTheGameScene() {
		Play.Boot(1136, 640);
		UIAtlas splashAtlas = Play.Asset<UIAtlas>("SplashReferenceAtlas1").replacement;
		Assert.Equal("SplashiPhoneRetina5Atlas1", splashAtlas.gameObject.name);
		Assert.NotNull(splashAtlas.spriteMaterial.mainTexture);
		Assert.NotNull(GameObject.Find("SplashScreen"));

		// After 0.6 s the splash atlas texture must be freed, and only the game scene's objects
		// may remain.
		Engine.Run(0.6f);

		Assert.Null(splashAtlas.spriteMaterial.mainTexture);
		Assert.Null(GameObject.Find("SplashSceneController"));
		Assert.Null(GameObject.Find("AppController"));
		Assert.NotNull(GameObject.Find("OnlineGameManager"));
		Assert.NotNull(GameObject.Find("ScreenAssetManager"));
		Assert.NotNull(GameObject.Find("GameSceneController"));
	}

	[Theory]
	[InlineData(768, "iPad")]
	[InlineData(1536, "iPadRetina")]
	public void TheGameScenePointsItsReferenceAssetsAtTheResolutionsAndFreesThemOnLeaving(int height, string resolution) {
		// Width is height * 4 / 3, so 768 gives 1024 by 768 and 1536 gives 2048 by 1536.
		Play.StartGame(height * 4 / 3, height);
		UIAtlas atlas = Play.Asset<UIAtlas>("GameSceneReferenceAtlas1").replacement;
		Assert.Equal("GameScene" + resolution + "Atlas1", atlas.gameObject.name);
		Assert.Equal("GameScene" + resolution + "Atlas1", atlas.spriteMaterial.mainTexture.name);
		foreach (string font in new[] { "PropellerHead60", "PropellerHead86" }) {
			UIFont fontReplacement = Play.Asset<UIFont>(font + "ReferenceFont").replacement;
			Assert.Equal(font + resolution + "Font", fontReplacement.gameObject.name);
			Assert.Equal(font + resolution + "Atlas", fontReplacement.material.mainTexture.name);
		}

		Application.LoadLevel((int)Scene.SplashScene);
		// One frame after the splash scene loads, the game atlas texture must already be released.
		Engine.Frame();

		Assert.Null(atlas.spriteMaterial.mainTexture);
	}
}
