/*
 * Sets up app-wide state. Awake creates a fresh GameState, loads saved settings and registers the
 * shared instance. Start keeps the screen awake, authenticates online and connects splash
 * dismissal to level loading.
 */
using UnityEngine;

public class AppController : MonoBehaviour
{
		GameSceneController _gameSceneController;      
		GameState _gameState;
		GameSettings _gameSettings;
		static AppController _sharedInstance;
		public OnlineGameManager OnlineGameManager;
		public SplashSceneController SplashSceneController;
	
		public GameState GameState {
			get {
				return _gameState;
			}
			set {
				_gameState = value;
			}
		}
	
		public GameSettings GameSettings {
				get { return _gameSettings; }
				set { _gameSettings = value; }
		}
	
		void Awake()
		{
				_gameState = new GameState ();
				// Each Awake replaces the static reference, so GetSharedInstance returns null
				// until some AppController has awakened.
				_sharedInstance = this;
				_gameSettings = PersistenceManager.GetGameSettings ();
				Input.multiTouchEnabled = false;			
		}

		void Start()
		{						
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
				OnlineGameManager.Authenticate ();

				// Without an assigned splash controller no handler is attached, and no level load
				// is triggered from here.
				if (SplashSceneController != null) {
						SplashSceneController.SceneDismissed += SplashSceneController_SceneDismissed;
				}
		}

		/// <summary>
		/// The Scene values are the build indices of the levels.
		/// </summary>
		void SplashSceneController_SceneDismissed (object sender, SceneNavigationEventArgs args)
		{
				Application.LoadLevel ((int)args.ToScene);
		}
		
		public static AppController GetSharedInstance()
		{
				return _sharedInstance;
		}
		
}
