// Stand-in for the game's Android plugin storage classes (Java, com.jaldemex.PropellerHead): each
// keeps the JSON record it was last given in a file of the device's data folder.
using System;
using System.IO;

namespace com.jaldemex.PropellerHead {
	public abstract class DataAccessHelper {
		/// <summary>
		/// The device's data folder; tests point it at a temporary one.
		/// </summary>
		public static string DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PropellerHead");

		/// <summary>
		/// The record in that file, or an empty JSON record before the first save.
		/// </summary>
		protected static string Read(string fileName) {
			string file = Path.Combine(DataFolder, fileName);
			return File.Exists(file) ? File.ReadAllText(file) : "{}";
		}

		protected static void Write(string fileName, string json) {
			Directory.CreateDirectory(DataFolder);
			File.WriteAllText(Path.Combine(DataFolder, fileName), json);
		}
	}

	public class GameSettingsDataAccessHelper : DataAccessHelper {
		private const string kFileName = "GameSettings.json";

		public string getGameSettingsFromDb() {
			return Read(kFileName);
		}

		public void saveGameSettingsToDb(string json) {
			Write(kFileName, json);
		}
	}

	public class PlayerStatsDataAccessHelper : DataAccessHelper {
		private const string kFileName = "PlayerStats.json";

		public string getPlayerStatsFromDb() {
			return Read(kFileName);
		}

		public void savePlayerStatsToDb(string json) {
			Write(kFileName, json);
		}
	}
}
