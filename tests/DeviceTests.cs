/*
 * Checks storage on the device and two menu buttons. Settings and stats saved through
 * PersistenceManager read back unchanged. A leaderboard press signs in, reports an unsynced best
 * once and lists the board. A rate press prints the rating-page line. Each test starts from an
 * empty data folder, so stats left by one test never reach another.
 */
using UnityEngine;
using Xunit;

public class DeviceTests {
	[Fact]
	public void SettingsAndStatsAreKeptOnTheDevice() {
		// An empty folder holds no stats yet, so the best reads as 0.
		Play.NewDataFolder();
		Assert.Equal(0, PersistenceManager.GetPlayerStats().HighScore);

		PersistenceManager.SaveGameSettings(new GameSettings { MusicVolume = 0.25f, SfxVolume = 0.75f });
		PersistenceManager.SavePlayerStats(new PlayerStats { HighScore = 12, IsSynced = true });

		GameSettings settings = PersistenceManager.GetGameSettings();
		Assert.Equal(0.25f, settings.MusicVolume);
		Assert.Equal(0.75f, settings.SfxVolume);
		PlayerStats stats = PersistenceManager.GetPlayerStats();
		Assert.Equal(12, stats.HighScore);
		Assert.True(stats.IsSynced);
	}

	[Fact]
	public void ALeaderBoardPressSignsInReportsTheUnsyncedBestOnceAndShowsTheBoard() {
		Play.NewDataFolder();
		PersistenceManager.SavePlayerStats(new PlayerStats { HighScore = 4, IsSynced = false });
		// keepData keeps the folder just written, so the game starts with an unsynced best of 4.
		Play.StartGame(keepData: true);
		MainMenuController menu = Play.Find<MainMenuController>();

		string output = Play.Output(delegate {
			menu.LeaderBoardButtonSelected();
			Engine.Run(0.1f);
		});

		// The pattern wants a sign-in line and then a board with one entry of 4; (.|\n)* lets any
		// lines fall between them.
		Assert.Matches("signed in as (.|\n)*leaderboard:\n  1\\. .* 4\n", output);
		Assert.True(PersistenceManager.GetPlayerStats().IsSynced);

		// A best of 9 already marked synced gives the second press nothing to report, so the board
		// still lists 4 and no sign-in line is printed.
		PersistenceManager.SavePlayerStats(new PlayerStats { HighScore = 9, IsSynced = true });
		output = Play.Output(delegate {
			menu.LeaderBoardButtonSelected();
			Engine.Run(0.1f);
		});

		Assert.DoesNotContain("signed in as", output);
		Assert.Matches("leaderboard:\n  1\\. .* 4\n", output);
	}

	[Fact]
	public void TheMenusRatePressOpensTheRatingPage() {
		Play.StartGame();

		Assert.Contains("rating page opens", Play.Output(Play.Find<MainMenuController>().RateButtonSelected));
	}
}
