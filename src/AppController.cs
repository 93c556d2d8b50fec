using UnityEngine;

public class AppController : MonoBehaviour
{
		GameSceneController _gameSceneController;      
		GameState _gameState;
		GameSettings _gameSettings;
		static AppController _sharedInstance;
		public OnlineGameManager OnlineGameManager;
	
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
	
		/// <summary>
		/// Runs before any Start, so other scripts may read settings and state from their own
		/// Start; GetSharedInstance returns null until this has run.
		/// </summary>
		void Awake()
		{
				_gameState = new GameState ();
				_sharedInstance = this;
				_gameSettings = PersistenceManager.GetGameSettings ();
				Input.multiTouchEnabled = false;			
		}

		void Start()
		{						
				// Keeps the display awake for the whole session, since play may go long stretches
				// without a touch.
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
				OnlineGameManager.Authenticate ();
		}
		
		public static AppController GetSharedInstance()
		{
				return _sharedInstance;
		}
		
}
