using UnityEngine;
using Xunit;

public class RoundTests {
	[Fact]
	public void APillarPassingTheWayPointScoresAndMeetingTheHeadEndsTheRound() {
		Play.StartGame();
		Play.StartRound();
		Play.RunUntil(() => Play.NextPair().Length == 2);
		Obstacle[] pair = Play.NextPair();
		float gapMiddle = (pair[0].transform.position.y + pair[1].transform.position.y) / 2f;
		UILabel score = Play.Find<UILabel>("ScoreLabel");

		string sounds = Play.Output(() => Play.HoldHeadUntil(() => gapMiddle, () => score.text == "1"));
		Assert.Contains("sound: Point", sounds);

		Play.HoldHeadUntil(() => Play.NextPair()[0].transform.position.y, () => GameObject.Find("GameOverPanel") != null);
		Assert.Null(GameObject.Find("HUDPanel"));
		Assert.Equal(1, AppController.GetSharedInstance().GameState.CurrentScore);
	}
}
