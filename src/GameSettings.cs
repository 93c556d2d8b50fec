	/// <summary>
	/// In-memory music and sound-effect volumes, both defaulting to 0.5, which PersistenceManager
	/// converts to and from the stored form.
	/// </summary>
	public class GameSettings
	{		
			float _musicVolume;		
			float _sfxVolume;		
		
			public GameSettings ()
			{
					_musicVolume = 0.5f;				
					_sfxVolume = 0.5f;
			}
			
			public float MusicVolume {
					get { return _musicVolume; }
					set { _musicVolume = value; }
			}		
	
			public float SfxVolume {
					get { return _sfxVolume; }
					set{ _sfxVolume = value; }									
			}
	}
