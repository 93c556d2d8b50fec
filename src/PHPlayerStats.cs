	/// <summary>
	/// Stored JSON shape of the player stats that PersistenceManager maps to PlayerStats.
	/// </summary>
	public class PHPlayerStats
	{		
			public int highScore;				
			public bool isSynced;
	}
