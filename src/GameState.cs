	
	/// <summary>
	/// Holds the current and best score as plain in-memory integers, both starting at zero.
	/// </summary>
	public class GameState
	{		
			int _currentScore;		
			int _bestScore;				
		
			public GameState ()
			{
			}

			public int CurrentScore {
					get { return _currentScore; }
					set{ _currentScore = value; }						
			}
			
			public int BestScore {
					get { return _bestScore; }
					set{ _bestScore = value; }									
			}
	}
