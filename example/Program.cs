// The start: plays the engine's part and no more. It builds the levels, loads level 1, runs the
// frame loop on the stand-in engine, and reads commands from standard input, one a line: tap,
// wait <seconds>, play, leaderboard, rate. After each command it prints what is on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	private static readonly string[] kPanels = {
		"SplashScreen", "MenuPanel", "GetReadyPrompt", "HUDPanel", "GameOverPanel", "GameOverTitle", "ScoreCard",
		"GoldMedal", "SilverMedal", "BronzeMedal", "PlayButton", "LeaderboardButton"
	};

	#region Start

	/// <summary>
	/// An optional argument sets the screen size, as in 1136x640; the default is 1024x768.
	/// </summary>
	public static int Main(string[] args) {
		if (args.Length > 0) {
			string[] size = args[0].Split('x');
			Screen.width = int.Parse(size[0]);
			Screen.height = int.Parse(size[1]);
		}
		Engine.LevelBuilder = Levels.Build;
		Application.LoadLevel((int)Scene.SplashScene);
		Engine.Run(2 * Engine.FrameTime);
		PrintScreen();

		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim().Length == 0) {
				continue;
			}
			Console.WriteLine("> " + line.Trim());
			if (Perform(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries))) {
				PrintScreen();
			} else {
				Console.WriteLine("unknown command: " + line.Trim());
			}
		}
		return 0;
	}

	private static bool Perform(string[] command) {
		float seconds;
		switch (command[0]) {
		case "tap":
			Engine.Tap();
			Engine.Run(2 * Engine.FrameTime);
			return true;

		case "wait":
			if (command.Length != 2 || !float.TryParse(command[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				return false;
			}
			Engine.Run(seconds);
			return true;

		case "play":
			return Press("PlayButtonSelected");

		case "leaderboard":
			return Press("LeaderBoardButtonSelected");

		case "rate":
			return Press("RateButtonSelected");
		}
		return false;
	}

	/// <summary>
	/// Presses the button on screen: the menu's while its panel shows, else the game-over card's
	/// while that button shows (the card has no Rate button). A frame then passes.
	/// </summary>
	private static bool Press(string buttonFunction) {
		if (Visible("MenuPanel")) {
			Find<MainMenuController>().SendMessage(buttonFunction, null);
		} else if (buttonFunction == "PlayButtonSelected" && Visible("PlayButton") || buttonFunction == "LeaderBoardButtonSelected" && Visible("LeaderboardButton")) {
			Find<GameOverController>().SendMessage(buttonFunction, null);
		} else {
			Console.WriteLine("that button is not on screen");
			return true;
		}
		Engine.Frame();
		return true;
	}

	#endregion

	#region Screen

	/// <summary>
	/// The panels and the ads on screen, then the labels and the head's height with the next pillars' gap
	/// while a round is on.
	/// </summary>
	private static void PrintScreen() {
		List<string> shown = kPanels.Where(Visible).ToList();
		if (Faded("FlashPanel")) {
			shown.Add("Flash");
		}
		if (Faded("FadePanel")) {
			shown.Add("Fade");
		}
		if (Visible("Advertisement")) {
			AdvertisementController advertisement = Find<AdvertisementController>("Advertisement");
			shown.AddRange(advertisement.AdvertisementGameObjects.Where(ad => ad.transform.localPosition.x < advertisement.AdInitialPosition.x && ad.transform.localPosition.x > advertisement.AdEndPosition.x).Select(ad => ad.name));
		}
		Console.WriteLine("  on screen: " + string.Join(", ", shown));
		if (Visible("HUDPanel")) {
			Console.WriteLine("  score " + Find<UILabel>("ScoreLabel").text + PropellerHeadAndGap());
		}
		if (Visible("ScoreCard")) {
			Console.WriteLine("  card: score " + Find<UILabel>("CurrentScoreLabel").text + ", best " + Find<UILabel>("BestScoreLabel").text);
		}
	}

	private static string PropellerHeadAndGap() {
		string text = string.Format(CultureInfo.InvariantCulture, ", head at y {0:0.00}", GameObject.Find("PropellerHead").transform.position.y);
		Obstacle[] pair = NextPair();
		if (pair.Length == 2) {
			float pillarHalfLength = pair[0].GetComponent<BoxCollider2D>().size.y / 2f;
			text += string.Format(CultureInfo.InvariantCulture, ", next gap y {0:0.00} to {1:0.00} at x {2:0.00}",
				pair[1].transform.position.y + pillarHalfLength, pair[0].transform.position.y - pillarHalfLength, pair[0].transform.position.x);
		}
		return text;
	}

	/// <summary>
	/// The pillars of the pair nearest to the head that have not passed it, upper one first.
	/// </summary>
	public static Obstacle[] NextPair() {
		float headX = GameObject.Find("PropellerHead").transform.position.x;
		return Find<ObstaclePool>("ObstacleController").GetCurrentObstacles().Select(pillar => pillar.GetComponent<Obstacle>())
			.Where(pillar => pillar.transform.position.x > headX - 1f).OrderBy(pillar => pillar.transform.position.x)
			.Take(2).OrderByDescending(pillar => pillar.transform.position.y).ToArray();
	}

	private static bool Visible(string name) {
		return GameObject.Find(name) != null;
	}

	/// <summary>
	/// A fading panel shows while its alpha is above zero.
	/// </summary>
	private static bool Faded(string name) {
		GameObject panel = GameObject.Find(name);
		return panel != null && (panel.GetComponent<TweenAlpha>() == null || panel.GetComponent<TweenAlpha>().value > 0f);
	}

	private static GameObject Find<T>() where T : Component {
		return GameObject.Find(typeof(T).Name);
	}

	private static T Find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	#endregion
}
