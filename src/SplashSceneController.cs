/*
 * On Start, fetches the shared asset manager and runs a coroutine. The coroutine loads splash
 * assets at iPhone resolution, shows the splash object for half a second, unloads the assets and
 * raises SceneDismissed from SplashScene to GameScene.
 */
using UnityEngine;
using System.Collections;
using System;

public class SplashSceneController : MonoBehaviour {

	public event EventHandler<SceneNavigationEventArgs> SceneDismissed;

	private ScreenAssetManager _assetManager;

	public GameObject SplashScreenGameObject;

	// Use this for initialization
	void Start () {
		_assetManager = ScreenAssetManager.GetSharedInstance ();
		StartCoroutine (ShowSplash ());
	}

	private void OnDestroy() {
		// Splash assets are unloaded here as well as after the wait, so the unload runs twice when
		// the object is destroyed after the splash finishes.
		_assetManager.UnLoadAssetsForScreen (UIScreen.Splash);
	}

	private void OnSceneDismissed(SceneNavigationEventArgs args) {
		if (SceneDismissed != null) {
			SceneDismissed (this, args);
		}
	}

	private IEnumerator ShowSplash() {
		_assetManager.LoadAssetsForScreen(UIScreen.Splash, (int) UIScreenResolution.iPhone);
		SplashScreenGameObject.SetActive (true);
		yield return new WaitForSeconds (.5f);
		_assetManager.UnLoadAssetsForScreen (UIScreen.Splash);

		SceneNavigationEventArgs args = new SceneNavigationEventArgs ();
		args.FromScene = Scene.SplashScene;
		args.ToScene = Scene.GameScene;
		OnSceneDismissed (args);
	}
}
