/*
 * Plays whole rounds through the engine loop and checks flight, pillars, scoring, the crash and
 * the game-over card. A tap boosts the head, and pillar pairs come from a pool and scroll left.
 * Passing a pillar scores. Meeting a pillar or the sky ends the round once and freezes the scene.
 * The card counts the score up, keeps the higher best and shows a medal. EndRoundWithScore and
 * PlayAgain chain several rounds within one test, and each test begins from Play.StartGame, which
 * uses a fresh data folder unless keepData is set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RoundTests {
	[Fact]
	public void ATapBoostsTheHeadWhichRisesFallsAndIsPinnedAtTheFloor() {
		Play.StartGame();
		Play.StartRound();
		Transform head = GameObject.Find("PropellerHead").transform;
		float lastHeight = head.position.y;

		// Stops on the first frame that is lower than the one before, so lastHeight holds a height
		// just past the peak of the boost.
		Play.RunUntil(delegate {
			bool falling = head.position.y < lastHeight;
			lastHeight = head.position.y;
			return falling;
		});
		Assert.True(lastHeight > 2f);
		Assert.Contains("sound: Fly", Play.Output(Play.Tap));
		Assert.True(head.position.y > lastHeight);

		// After landing, one more second checks that the head stays pinned at -2.9 and that the
		// round has ended.
		Play.RunUntil(() => head.position.y <= -2.9f);
		Engine.Run(1f);
		Assert.Equal(-2.9f, head.position.y);
		Assert.NotNull(GameObject.Find("GameOverPanel"));
	}

	[Fact]
	public void PillarPairsSpawnScrollReturnToThePoolAndTheirGapNarrowsToItsFloor() {
		Play.StartGame();
		ObstacleController obstacleController = Play.Find<ObstacleController>();
		// With these settings the gap between a pair's pillars shrinks by 0.3 per pair, going 8,
		// 7.7 and then stopping at 7.5, as asserted below. The head's collider is off so that
		// flying through the pillars cannot end the round.
		obstacleController.LevelProgressionThreshold = 1f;
		obstacleController.LevelProgressionSpaceBetweenUpAndDownObstacleValue = 0.3f;
		GameObject.Find("PropellerHead").GetComponent<BoxCollider2D>().enabled = false;
		List<GameObject> pillars = Play.Find<ObstaclePool>("ObstacleController").GetCurrentObstacles();
		HashSet<GameObject> made = new HashSet<GameObject>();
		List<float> gaps = new List<float>();

		Play.StartRound();
		Obstacle[] first = Program.NextPair();
		Assert.Equal(new[] { 0, 1 }, first.Select(pillar => pillar.Direction));
		// The pillar of direction 1 is turned 180 degrees about x.
		Assert.Equal(180f, first[1].transform.localRotation.eulerAngles.x);
		float x = first[0].transform.position.x;
		Engine.Frame();
		Assert.True(first[0].transform.position.x < x);
		for (int pair = 0; pair < 4; pair++) {
			// The two pillars furthest right are the newest pair, and their gap is the spread of
			// their OffsetFromScreenCenter values; each 2.02 s run moves the reading on to the
			// next pair.
			Obstacle[] newest = pillars.Select(pillar => pillar.GetComponent<Obstacle>()).OrderByDescending(pillar => pillar.transform.position.x).Take(2).ToArray();
			gaps.Add(newest.Max(pillar => pillar.OffsetFromScreenCenter) - newest.Min(pillar => pillar.OffsetFromScreenCenter));
			made.UnionWith(pillars);
			Engine.Run(2.02f);
		}

		Assert.Equal(new[] { 8f, 7.7f, 7.5f, 7.5f }, gaps.Select(gap => (float)System.Math.Round(gap, 3)));
		// The fourth pair reuses the first pair's pillars, back from the pool.
		Assert.Equal(6, made.Count);
		// The reused pillar keeps its 180-degree turn.
		Assert.Contains(first[1].gameObject, pillars);
		Assert.Equal(180f, first[1].transform.localRotation.eulerAngles.x);
	}

	[Fact]
	public void APillarPassingTheWayPointScoresUntilMeetingTheHeadEndsTheRound() {
		Play.StartGame();
		Play.StartRound();
		Obstacle[] pair = Program.NextPair();
		float gapMiddle = (pair[0].transform.position.y + pair[1].transform.position.y) / 2f;
		UILabel score = Play.Find<UILabel>("ScoreLabel");

		// Holding the head midway between the pair's pillars lets it pass without a hit until the
		// label reads 1.
		string sounds = Play.Output(() => Play.HoldHeadUntil(() => gapMiddle, () => score.text == "1"));
		Assert.Contains("sound: Point", sounds);

		// Holding it level with the next pair's first pillar makes it hit that pillar.
		Play.HoldHeadUntil(() => Program.NextPair()[0].transform.position.y, () => GameObject.Find("GameOverPanel") != null);
		Assert.Null(GameObject.Find("HUDPanel"));
		// A pillar moved up after the round has ended must not score on the next frame.
		Program.NextPair()[0].transform.position = new Vector3(-1.5f, 8f, 0f);
		Assert.DoesNotContain("Point", Play.Output(Engine.Frame));
		Assert.Equal(1, AppController.GetSharedInstance().GameState.CurrentScore);
	}

	[Fact]
	public void HittingTheSkyEndsTheRoundOnceAndStopsThePillarsAndTheFooter() {
		Play.StartGame();
		Play.StartRound();
		int gameOverCount = 0;
		Play.Find<GameController>().GameOver += delegate { gameOverCount++; };
		Material footer = Play.Find<Renderer>("Footer").sharedMaterial;

		string output = Play.Output(delegate {
			Play.CrashIntoTheSky();
			Assert.NotNull(GameObject.Find("FlashPanel"));
			Assert.Null(GameObject.Find("HUDPanel"));
			// Pillar x and footer offset are read after the crash, and three more seconds must
			// change neither, which shows that both have stopped scrolling.
			float pillarX = Program.NextPair()[0].transform.position.x;
			float footerOffset = footer.GetTextureOffset("_MainTex").x;
			Engine.Run(3f);
			Assert.Equal(pillarX, Program.NextPair()[0].transform.position.x);
			Assert.Equal(footerOffset, footer.GetTextureOffset("_MainTex").x);
		});

		Assert.Equal(-2.9f, GameObject.Find("PropellerHead").transform.position.y);
		Assert.Single(Regex.Matches(output, "sound: Hit"));
		Assert.Equal(1, gameOverCount);
	}

	[Fact]
	public void TheCardCountsTheScoreUpKeepsTheHigherBestAndShowsTheMedal() {
		Play.NewDataFolder();
		PersistenceManager.SavePlayerStats(new PlayerStats { HighScore = 60, IsSynced = true });
		Play.StartGame(keepData: true);
		Play.StartRound();

		// With a stored best of 60, a score of 25 counts up through every value from 0 to 25, the
		// best stays 60 and the stats stay synced.
		Assert.Equal(Enumerable.Range(0, 26).Select(i => i.ToString()), EndRoundWithScore(25));
		Assert.Equal("60", Play.Find<UILabel>("BestScoreLabel").text);
		Assert.NotNull(GameObject.Find("BronzeMedal"));
		Assert.True(PersistenceManager.GetPlayerStats().IsSynced);

		PlayAgain();
		// A score of 61 beats the stored best, so it is saved unsynced and the gold medal replaces
		// bronze.
		EndRoundWithScore(61);
		Assert.Equal("61", Play.Find<UILabel>("BestScoreLabel").text);
		Assert.NotNull(GameObject.Find("GoldMedal"));
		Assert.Null(GameObject.Find("BronzeMedal"));
		Assert.Equal(61, PersistenceManager.GetPlayerStats().HighScore);
		Assert.False(PersistenceManager.GetPlayerStats().IsSynced);

		// With stats reset to their defaults, a score of 16 shows silver.
		PersistenceManager.SavePlayerStats(new PlayerStats());
		PlayAgain();
		EndRoundWithScore(16);
		Assert.NotNull(GameObject.Find("SilverMedal"));
		Assert.Null(GameObject.Find("GoldMedal"));
	}

	[Fact]
	public void PlayAgainClearsThePillarsAndStartsACleanRound() {
		Play.StartGame();
		Play.StartRound();
		// The finger is on the screen when the head crashes and lifts after it.
		Engine.Tap();
		Engine.Frame();
		EndRoundWithScore(3);
		Material footer = Play.Find<Renderer>("Footer").sharedMaterial;
		float footerOffset = footer.GetTextureOffset("_MainTex").x;

		// Play on the card must empty the pool, remove every cloned pillar, zero the score, set
		// the head level at 2 and start the footer scrolling again.
		Play.Find<GameOverController>().PlayButtonSelected();
		Engine.Run(1f);

		Assert.Empty(Play.Find<ObstaclePool>("ObstacleController").GetCurrentObstacles());
		Assert.Null(GameObject.Find("Pillar(Clone)"));
		Assert.Null(GameObject.Find("GameOverPanel"));
		Assert.NotNull(GameObject.Find("GetReadyPrompt"));
		Assert.Equal("0", Play.Find<UILabel>("ScoreLabel").text);
		Transform head = GameObject.Find("PropellerHead").transform;
		Assert.Equal(2f, head.position.y);
		Assert.Equal(0f, head.localRotation.eulerAngles.z);
		Assert.NotEqual(footerOffset, footer.GetTextureOffset("_MainTex").x);
		Assert.Contains("sound: Fly", Play.Output(Play.Tap));
	}

	/// <summary>
	/// Sets the round's score, crashes, and returns the texts the card's score label shows from 0
	/// until its buttons appear.
	/// </summary>
	private static List<string> EndRoundWithScore(int score) {
		// Setting CurrentScore directly skips scoring by pillars, and the crash into the sky then
		// ends the round with that score.
		AppController.GetSharedInstance().GameState.CurrentScore = score;
		Play.CrashIntoTheSky();
		UILabel scoreLabel = Play.Find<UILabel>("CurrentScoreLabel");
		List<string> shown = new List<string>();
		Play.RunUntil(delegate {
			// Recording starts at the first 0 and skips repeats, so the list holds each distinct
			// text in order until PlayButton appears.
			if ((shown.Count > 0 || scoreLabel.text == "0") && !shown.Contains(scoreLabel.text)) {
				shown.Add(scoreLabel.text);
			}
			return GameObject.Find("PlayButton") != null;
		});
		return shown;
	}

	private static void PlayAgain() {
		// Play on the card, the one-second fade, then the tap that starts the new round.
		Play.Find<GameOverController>().PlayButtonSelected();
		Engine.Run(1f);
		Play.Tap();
	}
}
