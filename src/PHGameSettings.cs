	/// <summary>
	/// Stored JSON shape of the settings, whose doubles PersistenceManager narrows to floats.
	/// </summary>
	public class PHGameSettings
	{				
			public double musicVolume;		
			public double sfxVolume;
	}
