/*
 * Drives the main menu into a round. A Play press while the menu is still fading in does nothing.
 * Once the menu has faded in, repeated presses give one transition to the get-ready prompt and a
 * zeroed HUD. The first tap on that prompt fires PlayerReady once, lifts the head and brings in
 * the first pillars.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void TheMenuFadesInThenOnePlayPressFadesOutToTheGetReadyPrompt() {
		Play.Boot();
		Engine.Run(0.7f);
		MainMenuController menu = Play.Find<MainMenuController>();

		// At 0.7 s the menu is not ready yet, so this press prints nothing and the menu panel
		// stays up.
		Assert.Equal("", Play.Output(menu.PlayButtonSelected));
		Assert.NotNull(GameObject.Find("MenuPanel"));

		Engine.Run(1f);
		string output = Play.Output(delegate {
			menu.PlayButtonSelected();
			menu.PlayButtonSelected();
			Engine.Run(1f);
		});

		// Two presses on the same frame must print ScreenTransition only once.
		Assert.Single(Regex.Matches(output, "ScreenTransition"));
		Assert.Null(GameObject.Find("MenuPanel"));
		Assert.NotNull(GameObject.Find("GetReadyPrompt"));
		Assert.NotNull(GameObject.Find("HUDPanel"));
		Assert.Equal("0", Play.Find<UILabel>("ScoreLabel").text);
	}

	[Fact]
	public void TheFirstTapHidesThePromptAndStartsFlightAndPillarsOnce() {
		Play.StartGame();
		Play.Find<MainMenuController>().PlayButtonSelected();
		Engine.Run(1f);
		int readyCount = 0;
		Play.Find<GetReadyController>().PlayerReady += delegate { readyCount++; };
		Transform head = GameObject.Find("PropellerHead").transform;

		Play.Tap();
		Play.Tap();

		Assert.Equal(1, readyCount);
		Assert.Null(GameObject.Find("GetReadyPrompt"));
		Assert.True(head.position.y > 2f);
		Assert.Equal(2, Play.Find<ObstaclePool>("ObstacleController").GetCurrentObstacles().Count);
	}
}
