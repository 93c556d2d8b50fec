using System;
using System.IO;
using com.jaldemex.PropellerHead;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the program as the start does, on the example's levels, with a device data folder of its
/// own.
/// </summary>
public static class Play {
	/// <summary>
	/// Points the device side at an empty data folder.
	/// </summary>
	public static void NewDataFolder() {
		DataAccessHelper.DataFolder = Directory.CreateTempSubdirectory("PropellerHead").FullName;
	}

	/// <summary>
	/// Loads level 1 on a fresh engine, as the start does, and runs its first two frames.
	/// </summary>
	public static void Boot(int width = 1024, int height = 768, bool keepData = false) {
		if (!keepData) {
			NewDataFolder();
		}
		Engine.Reset();
		Screen.width = width;
		Screen.height = height;
		Engine.LevelBuilder = Levels.Build;
		Application.LoadLevel((int)Scene.SplashScene);
		Engine.Run(2 * Engine.FrameTime);
	}

	/// <summary>
	/// Boots and runs until the menu of level 2 has faded in.
	/// </summary>
	public static void StartGame(int width = 1024, int height = 768, bool keepData = false) {
		Boot(width, height, keepData);
		Engine.Run(1.5f);
	}

	/// <summary>
	/// From the menu: Play, the fade, then the first tap that starts the round.
	/// </summary>
	public static void StartRound() {
		Find<MainMenuController>().PlayButtonSelected();
		Engine.Run(1f);
		Tap();
	}

	/// <summary>
	/// Holds the head in the sky until the round ends.
	/// </summary>
	public static void CrashIntoTheSky() {
		HoldHeadUntil(() => 7f, () => GameObject.Find("GameOverPanel") != null);
	}

	public static void Tap() {
		Engine.Tap();
		Engine.Run(2 * Engine.FrameTime);
	}

	public static T Find<T>() where T : Component {
		return Find<T>(typeof(T).Name);
	}

	public static T Find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// The component on the prefab of that name in the Resources folder.
	/// </summary>
	public static T Asset<T>(string name) where T : Component {
		return ((GameObject)Resources.Load(name, typeof(GameObject))).GetComponent<T>();
	}

	/// <summary>
	/// What the program prints while the action runs.
	/// </summary>
	public static string Output(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>
	/// Runs frames until the condition holds, failing after the given game time.
	/// </summary>
	public static void RunUntil(Func<bool> condition, float seconds = 10f) {
		for (float waited = 0f; !condition(); waited += Engine.FrameTime) {
			Assert.True(waited < seconds, "timed out");
			Engine.Frame();
		}
	}

	/// <summary>
	/// Holds the head at that height, frame by frame, until the condition holds.
	/// </summary>
	public static void HoldHeadUntil(Func<float> height, Func<bool> condition) {
		Transform head = GameObject.Find("PropellerHead").transform;
		RunUntil(delegate {
			head.position = new Vector3(head.position.x, height(), 0f);
			return condition();
		});
	}
}
