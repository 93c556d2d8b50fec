/*
 * Bridges the game to an Android Java class through JNI. Each request creates a fresh
 * AndroidJavaObject and calls one method on it, and results come back through the public Notify
 * methods, which raise C# events. Awake keeps the object across scene loads and publishes it as
 * the shared instance, and Start registers the native callbacks. Scores are sent as JSON built
 * with LitJson from a small nested class, and authentication results arrive as JSON parsed for its
 * IsAuthenticated flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class OnlineGameManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake. GetSharedInstance returns null before then, and a later instance's Awake
	/// replaces it.
	/// </summary>
	private static OnlineGameManager _sharedInstance;
	private ConnectedPlayerData _localPlayer;
	private Dictionary<string, bool> _readyToInitiateGamePlayerList;
	private int _readyToPlayPlayerCount = 1;
	private Scene _currentScene = Scene.SplashScene;

	#region MonoBehaviour lifecycle functions
	
	private void Awake() {
		// Persist instance across scenes and assign it
		DontDestroyOnLoad(this);
		_sharedInstance = this;
	}

	private void Start() {
		RegisterCallbacks();
	}

	/// <summary>
	/// Only the two listed scene indices update _currentScene; any other index leaves it unchanged.
	/// </summary>
	private void OnLevelWasLoaded(int level) {
		switch (level) {
		case (int)Scene.SplashScene :
			_currentScene = Scene.SplashScene;
			break;
			
		case (int)Scene.GameScene :
			_currentScene = Scene.GameScene;
			break;
		}
	}
	#endregion

	#region Event notifiers

	public event EventHandler<EventArgs> AuthenticationCancelled;
	public event EventHandler<AuthenticationChangedEventArgs> AuthenticationChanged;
	public event EventHandler<EventArgs> LeaderBoardUpdated;
	public event EventHandler<EventArgs> SceneDismissed;
	
	protected void OnAuthenticationCancelled(EventArgs args) {
		if (AuthenticationCancelled != null) {
			AuthenticationCancelled(this, args);
		}
	}
	
	protected void OnAuthenticationChanged(AuthenticationChangedEventArgs args) {
		if (AuthenticationChanged != null) {
			AuthenticationChanged(this, args);
		}
	}

	protected void OnLeaderBoardUpdated(EventArgs args) {
		if (LeaderBoardUpdated != null) {
			LeaderBoardUpdated(this, args);
		}
	}

	#endregion
	
	#region Singleton Accessor

	public static OnlineGameManager GetSharedInstance() {
		return _sharedInstance;
	}

	#endregion

	#region Common Online Functions
	
	public bool IsOnlineGamingAvailable() {
		return true;
	}

	public void RegisterCallbacks()
	{
		AndroidJavaObject androidJNIWrapper = new AndroidJavaObject("com.jaldemex.PropellerHead.OnlineGameManager");
		androidJNIWrapper.Call("registerGooglePlayCallbacks");
	}

	public void Authenticate() {
		AndroidJavaObject androidJNIWrapper = new AndroidJavaObject("com.jaldemex.PropellerHead.OnlineGameManager");
		androidJNIWrapper.Call("authenticateLocalUser");
	}

	/// <summary>
	/// Copies HighScore and IsSynced into the nested class so the JSON keys come out as highScore
	/// and isSynced. The stored stats are not changed here; marking them synced is left to the
	/// LeaderBoardUpdated handler.
	/// </summary>
	public void UpdateLeaderBoard(PlayerStats playerStats) {
		PHPlayerStats phPlayerStats = new PHPlayerStats();
		phPlayerStats.highScore = playerStats.HighScore;
		phPlayerStats.isSynced = playerStats.IsSynced;

		string phPlayerStatsJson = JsonMapper.ToJson(phPlayerStats);

		AndroidJavaObject androidJNIWrapper = new AndroidJavaObject("com.jaldemex.PropellerHead.OnlineGameManager");
		androidJNIWrapper.Call("reportScore", phPlayerStatsJson);
	}
	
	public void ShowLeaderBoard() {
		AndroidJavaObject androidJNIWrapper = new AndroidJavaObject("com.jaldemex.PropellerHead.OnlineGameManager");
		androidJNIWrapper.Call("showLeaderBoard");
	}

	public void ShowRatingScreen() {
		AndroidJavaObject androidJNIWrapper = new AndroidJavaObject("com.jaldemex.PropellerHead.OnlineGameManager");
		androidJNIWrapper.Call("showRatingScreen");
	}

	#endregion

	#region Native Callbacks

	public void NotifyGameCenterAuthenticationCancelled() {
		OnAuthenticationCancelled(EventArgs.Empty);
	}

	/// <summary>
	/// Only the parsed IsAuthenticated flag is forwarded. If JsonMapper fails to parse the string,
	/// no event is raised.
	/// </summary>
	public void NotifyGameCenterAuthenticationChanged(string localPlayerDataJson) {
		Debug.Log("NotifyGameCenterAuthenticationChanged");
		BGLocalPlayerDataJson localPlayerData = JsonMapper.ToObject<BGLocalPlayerDataJson>(localPlayerDataJson);

		OnAuthenticationChanged(new AuthenticationChangedEventArgs(localPlayerData.IsAuthenticated));
	}

	public void NotifyLeaderBoardUpdatedCallback() {
		OnLeaderBoardUpdated(EventArgs.Empty);
	}

	#endregion

	#region Online Game JSON Response

	/// <summary>
	/// LitJson uses these public field names as JSON keys, so renaming them changes what the native
	/// side receives.
	/// </summary>
	public class PHPlayerStats {
		public int highScore;
		public bool isSynced;
	}

	#endregion
}
