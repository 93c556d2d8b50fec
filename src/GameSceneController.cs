/*
 * Drives the game scene's screen flow: Start wires events from the menu, get-ready, game,
 * game-over and online controllers, and the handlers react to them. Play requests run coroutines
 * that disable the current screen, fade out, wait fadeDuration, swap screens, reset the player and
 * fade back in. Leaderboard requests go through UpdateAndShowLeaderboard. If signed in, it reports
 * an unsynced score and opens the board. If not, it starts sign-in and remembers that the
 * leaderboard asked, so AuthenticationChanged can open the board once sign-in succeeds. A
 * LeaderBoardUpdated callback marks the stored stats as synced so the same score is not reported
 * again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameSceneController : MonoBehaviour {
	private const string kAppStoreRateLink = "itms-apps://itunes.apple.com/app/idYOUR_APP_ID";
	private ScreenAssetManager _assetManager;
	private AppController _appController;
	/// <summary>
	/// Last authentication state reported by OnlineGameManager. It starts false, so the first
	/// leaderboard request calls Authenticate rather than showing the board.
	/// </summary>
	private bool _isUserAuthenticated;
	/// <summary>
	/// Set when a leaderboard request had to start sign-in. Cleared once that sign-in succeeds or
	/// is cancelled.
	/// </summary>
	private bool _isSignInCalledFromLeaderBoard;

	public GameObject background;
	public MainMenuController MainMenuController;
	public GameController GameController;
	public GameOverController GameOverController;
	public GetReadyController GetReadyController;
	public PropellerHeadController PropellerHeadController;
	public ObstacleController ObstacleController;
	public OnlineGameManager OnlineGameManager;
	public AudioController AudioController;
	public FadeScreenController FadeScreenController;

	public event EventHandler<SceneNavigationEventArgs> SceneDismissed;

	#region MonoBehaviour lifecycle functions

	private void Awake() {
		_assetManager = ScreenAssetManager.GetSharedInstance();
		_appController = AppController.GetSharedInstance();
	}

	private void Start() {
		// Paired with the unload in OnDestroy, so the scene's assets stay loaded for this
		// controller's lifetime.
		_assetManager.LoadAssetsForScreen(UIScreen.GameScene, (int) UIScreenPriority.High);

		// Subscriptions are guarded by null checks, but the handlers and coroutines below use
		// these references without checks, so they must be assigned in the scene.
		if (MainMenuController != null) {
			MainMenuController.PlaySelected += MainMenuController_PlaySelected;
			MainMenuController.LeaderBoardSelected += MainMenuController_LeaderBoardSelected;
			MainMenuController.RateSelected += MainMenuController_RateSelected;
		}

		if (GameController != null) {
			GameController.GameOver += GameController_GameOver;
		}

		if (GameOverController != null) {
			GameOverController.PlaySelected += GameOverController_PlaySelected;
			GameOverController.LeaderBoardSelected += GameOverController_LeaderBoardSelected;
			GameOverController.ScreenTransitioning += GameOverController_ScreenItemTransitioning;
		}

		if (GetReadyController != null) {
			GetReadyController.PlayerReady += GetReadyController_PlayerReady;
		}

		if (OnlineGameManager != null) {
			OnlineGameManager.AuthenticationChanged += OnlineGameManager_AuthenticationChanged;
			OnlineGameManager.AuthenticationCancelled += OnlineGameManager_AuthenticationCancelled;
			OnlineGameManager.LeaderBoardUpdated += OnlineGameManager_LeaderBoardUpdated;
		}

		// Started by name, so the string must match the coroutine method's name exactly.
		StartCoroutine("_InitiateGameSceneStartup");
	}

	private void OnDestroy() {
		_assetManager.UnLoadAssetsForScreen(UIScreen.GameScene);
	}

	#endregion

	#region Scene events
	
	private void MainMenuController_PlaySelected(object sender, EventArgs args) {
		StartCoroutine("_MainMenuController_PlaySelected");
	}
	
	private void MainMenuController_LeaderBoardSelected(object sender, EventArgs args) {
		AudioController.PlaySFXAudioClip(AudioClipItem.ScreenTransition, false);
		UpdateAndShowLeaderboard();
	}
	
	private void MainMenuController_RateSelected(object sender, EventArgs args) {
		AudioController.PlaySFXAudioClip(AudioClipItem.ScreenTransition, false);
		OnlineGameManager.ShowRatingScreen();
	}
	
	/// <summary>
	/// GetReadyController has already disarmed its own input before raising PlayerReady; hiding
	/// here also deactivates its object before the game starts.
	/// </summary>
	private void GetReadyController_PlayerReady(object sender, EventArgs args) {
		GetReadyController.Hide();
		GameController.StartGame();
	}

	private void OnlineGameManager_AuthenticationChanged(object sender, AuthenticationChangedEventArgs args) {
		_isUserAuthenticated = args.IsAuthenticated;
		if (args.IsAuthenticated) {
			// Only a sign-in started by a leaderboard request opens the leaderboard. Resetting the
			// flag stops later authentication changes from reopening it.
			if (_isSignInCalledFromLeaderBoard) {
				UpdateAndShowLeaderboard();
				_isSignInCalledFromLeaderBoard = false;
			}
		}
	}

	/// <summary>
	/// After a cancelled sign-in, the next leaderboard tap asks for authentication again, and a
	/// later sign-in by another route does not open the leaderboard.
	/// </summary>
	private void OnlineGameManager_AuthenticationCancelled(object sender, EventArgs args) {
		_isUserAuthenticated = false;
		_isSignInCalledFromLeaderBoard = false;
	}

	/// <summary>
	/// Reads the stored stats fresh and saves them back with IsSynced set, so
	/// UpdateAndShowLeaderboard skips reporting this score while the flag stays true.
	/// </summary>
	private void OnlineGameManager_LeaderBoardUpdated(object sender, EventArgs args) {
		PlayerStats newPlayerStats = PersistenceManager.GetPlayerStats();
		newPlayerStats.IsSynced = true;

		PersistenceManager.SavePlayerStats(newPlayerStats);
	}
	
	/// <summary>
	/// The game is stopped and the HUD hidden before the game-over screen is shown and given input.
	/// </summary>
	private void GameController_GameOver(object sender, EventArgs args) {
		GameController.StopGame();
		GameController.HideHUD();
		
		GameOverController.Show();
		GameOverController.Enable();
	}
	
	private void GameOverController_PlaySelected(object sender, EventArgs args) {
		StartCoroutine("_GameOverController_PlaySelected");
	}
	
	private void GameOverController_LeaderBoardSelected(object sender, EventArgs args) {
		AudioController.PlaySFXAudioClip(AudioClipItem.ScreenTransition, false);
		UpdateAndShowLeaderboard();
	}
	
	private void GameOverController_ScreenItemTransitioning(object sender, EventArgs args) {
		AudioController.PlaySFXAudioClip(AudioClipItem.ScreenTransition, false);
	}

	#endregion

	#region Coroutines

	private IEnumerator _InitiateGameSceneStartup() {
		_assetManager.LoadAllFonts();

		MainMenuController.Show();
		FadeScreenController.FadeInScreen(false);

		// Menu input stays disabled until the fade-in has had its full duration.
		yield return new WaitForSeconds(FadeScreenController.fadeDuration);

		MainMenuController.Enable();
	}

	private IEnumerator _MainMenuController_PlaySelected() {
		AudioController.PlaySFXAudioClip(AudioClipItem.ScreenTransition, false);
		// Disabling before the fade blocks repeated taps while the screen is changing.
		MainMenuController.Disable();
		FadeScreenController.FadeOutScreen(false);

		yield return new WaitForSeconds(FadeScreenController.fadeDuration);

		MainMenuController.Hide();

		// The player, prompt and HUD are reset while the screen is faded out, so the swap is not
		// seen.
		PropellerHeadController.ReadyGame();
		GetReadyController.Show();
		GameController.ShowHUD(true);
		
		FadeScreenController.FadeInScreen(false);
	}

	private IEnumerator _GameOverController_PlaySelected() {
		AudioController.PlaySFXAudioClip(AudioClipItem.ScreenTransition, false);
		GameOverController.Disable();
		FadeScreenController.FadeOutScreen(false);

		yield return new WaitForSeconds(FadeScreenController.fadeDuration);

		GameOverController.Hide();
		
		PropellerHeadController.ReadyGame();
		GetReadyController.Show();
		// Unlike the menu path, a replay also calls ClearAllObstacles and StartFooterAnimation
		// before the HUD is shown.
		GameController.ClearAllObstacles();
		GameController.StartFooterAnimation();
		GameController.ShowHUD(true);
		
		FadeScreenController.FadeInScreen(false);
	}

	#endregion

	#region Game Centre Leaderboard

	/// <summary>
	/// Reports the stored score only when IsSynced is false, then opens the leaderboard without
	/// waiting for the report. When signed out, it requests sign-in and sets the flag that lets
	/// OnlineGameManager_AuthenticationChanged open the board afterwards.
	/// </summary>
	private void UpdateAndShowLeaderboard() {
		// Check if local user is authenticated
		if (_isUserAuthenticated) {
			// Check if current score is synced with leader board and update if new player record
			PlayerStats playerStats = PersistenceManager.GetPlayerStats();
			if (!playerStats.IsSynced) {
				OnlineGameManager.UpdateLeaderBoard(playerStats);
			}
			// Show leaderboard
			OnlineGameManager.ShowLeaderBoard();
		} else {
			// Local user is not authenticated so call authenticate
			OnlineGameManager.Authenticate();
			_isSignInCalledFromLeaderBoard = true;
		}
	}

	#endregion
}
