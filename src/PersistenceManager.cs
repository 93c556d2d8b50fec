/*
 * Reads and saves settings and player stats through Android Java helper classes under the app's
 * package prefix. Each call builds a new helper object and exchanges one JSON string with it.
 * LitJson maps between that string and the PH transfer classes, whose fields are then copied into
 * or out of GameSettings and PlayerStats.
 */
using System.Text;
using UnityEngine;
using LitJson;

	public class PersistenceManager
	{
			/// <summary>
			/// For a bufferSize of 10 the result is one space, one null character and eight
			/// asterisks, filling the builder's capacity.
			/// </summary>
			static string GetStringBuffer (int bufferSize)
			{
					StringBuilder stringBuilder = new StringBuilder (" ", bufferSize);
					stringBuilder.Append ('\0');
					stringBuilder.Append ('*', stringBuilder.Capacity - 2);
					return stringBuilder.ToString ();
			}
		
			public static GameSettings GetGameSettings ()
			{
					PHGameSettings phGameSettings;					
		
					AndroidJavaObject prefsService = new AndroidJavaObject (
												PropellerHeadCommon.kAndroidNameSpace + ".GameSettingsDataAccessHelper");
					string result = prefsService.Call<string> ("getGameSettingsFromDb");
					phGameSettings = JsonMapper.ToObject<PHGameSettings> (result);
		
					// Each double volume is narrowed to float and no clamping is applied, so
					// stored values reach the game unchanged.
					return new GameSettings () {
							MusicVolume = (float)phGameSettings.musicVolume,
							SfxVolume = (float)phGameSettings.sfxVolume
					};				
			}
		
			public static void SaveGameSettings (GameSettings gameSettings)
			{
					PHGameSettings phGameSettings = new PHGameSettings ();
					phGameSettings.musicVolume = gameSettings.MusicVolume;		
					phGameSettings.sfxVolume = gameSettings.SfxVolume;
			
					string phGameSettingsJson = JsonMapper.ToJson (phGameSettings);
			
					AndroidJavaObject prefsService = new AndroidJavaObject (
												PropellerHeadCommon.kAndroidNameSpace + ".GameSettingsDataAccessHelper");
			
					// The helper receives the whole settings object as one JSON string, so both
					// volumes are written in a single call.
					prefsService.Call ("saveGameSettingsToDb", phGameSettingsJson);
			}
		
			public static PlayerStats GetPlayerStats ()
			{
					PHPlayerStats phPlayerStats;
		
					AndroidJavaObject prefsService = new AndroidJavaObject (
							PropellerHeadCommon.kAndroidNameSpace + ".PlayerStatsDataAccessHelper");
					string result = prefsService.Call<string> ("getPlayerStatsFromDb");
					phPlayerStats = JsonMapper.ToObject<PHPlayerStats> (result);
		
					return new PlayerStats () {
							HighScore = phPlayerStats.highScore,
							IsSynced = phPlayerStats.isSynced
					};
			}
		
			public static void SavePlayerStats (PlayerStats playerStats)
			{
					PHPlayerStats phPlayerStats = new PHPlayerStats ();
					phPlayerStats.highScore = playerStats.HighScore;
					phPlayerStats.isSynced = playerStats.IsSynced;
			
					string phPlayerStatsJson = JsonMapper.ToJson (phPlayerStats);
			
					AndroidJavaObject prefsService = new AndroidJavaObject (
							PropellerHeadCommon.kAndroidNameSpace + ".PlayerStatsDataAccessHelper");
			
					prefsService.Call ("savePlayerStatsToDb", phPlayerStatsJson);
			}
	}
