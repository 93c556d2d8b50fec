// Stand-in for the game's Android plugin class OnlineGameManager (Java, com.jaldemex.PropellerHead)
// over Google Play Games: a local player signs in, the leaderboard is kept in the device's data
// folder, and the board and the rating page are printed instead of shown. Answers reach the
// GameObject named "OnlineGameManager" on the next frame, as UnitySendMessage delivers them.
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

namespace com.jaldemex.PropellerHead {
	public class OnlineGameManager : DataAccessHelper {
		private const string kCallbackGameObject = "OnlineGameManager";
		private const string kLeaderBoardFileName = "LeaderBoard.json";
		private const string kRatingPage = "market://details?id=com.jaldemex.PropellerHead";
		private static bool _isRegistered;
		private static string _signedInPlayer;

		#region Plugin functions

		/// <summary>
		/// Answers reach the game only after this.
		/// </summary>
		public void registerGooglePlayCallbacks() {
			_isRegistered = true;
		}

		/// <summary>
		/// Signs in the machine's user as the local player.
		/// </summary>
		public void authenticateLocalUser() {
			_signedInPlayer = Environment.UserName;
			Console.WriteLine("Google Play Games: signed in as " + _signedInPlayer);

			JsonWriter writer = new JsonWriter();
			writer.WriteObjectStart();
			writer.WritePropertyName("IsAuthenticated");
			writer.Write(true);
			writer.WritePropertyName("LocalPlayerData");
			writer.WriteArrayStart();
			writer.WriteObjectStart();
			writer.WritePropertyName("PlayerId");
			writer.Write(_signedInPlayer);
			writer.WritePropertyName("PlayerName");
			writer.Write(_signedInPlayer);
			writer.WriteObjectEnd();
			writer.WriteArrayEnd();
			writer.WriteObjectEnd();
			Answer("NotifyGameCenterAuthenticationChanged", writer.ToString());
		}

		/// <summary>
		/// Keeps the signed-in player's best on the leaderboard.
		/// </summary>
		public void reportScore(string playerStatsJson) {
			if (_signedInPlayer == null) {
				return;
			}
			int score = (int)JsonMapper.ToObject(playerStatsJson)["highScore"];
			Dictionary<string, int> leaderBoard = ReadLeaderBoard();
			int best;
			if (!leaderBoard.TryGetValue(_signedInPlayer, out best) || score > best) {
				leaderBoard[_signedInPlayer] = score;
				Write(kLeaderBoardFileName, JsonMapper.ToJson(leaderBoard));
			}
			Answer("NotifyLeaderBoardUpdatedCallback", "");
		}

		public void showLeaderBoard() {
			Console.WriteLine("leaderboard:");
			int rank = 1;
			foreach (KeyValuePair<string, int> entry in ReadLeaderBoard().OrderByDescending(entry => entry.Value)) {
				Console.WriteLine("  " + rank++ + ". " + entry.Key + " " + entry.Value);
			}
		}

		public void showRatingScreen() {
			Console.WriteLine("rating page opens: " + kRatingPage);
		}

		#endregion

		private static Dictionary<string, int> ReadLeaderBoard() {
			return JsonMapper.ToObject<Dictionary<string, int>>(Read(kLeaderBoardFileName));
		}

		private static void Answer(string methodName, string message) {
			if (_isRegistered) {
				Engine.UnitySendMessage(kCallbackGameObject, methodName, message);
			}
		}
	}
}
