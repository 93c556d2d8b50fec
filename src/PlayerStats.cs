/// <summary>
/// In-memory high score and synced flag, starting at zero and false, which PersistenceManager
/// stores and loads.
/// </summary>
public class PlayerStats
{	
	private int _highScore;
	private bool _isSynced;
	
	public PlayerStats ()
	{
		_highScore = 0;
	}
	
	public int HighScore {
		get{ return _highScore; }
		set{ _highScore = value; }
	}
	
	public bool IsSynced {
		get{ return _isSynced; }
		set{ _isSynced = value; }
	}
}
