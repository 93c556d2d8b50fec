// Stand-in for the Unity engine (UnityEngine): time, input, screen, levels, logging and maths
// helpers, fed by the Engine loop and the host.
using System;

namespace UnityEngine {
	/// <summary>
	/// Game time moves in the loop's fixed steps, so a run repeats exactly.
	/// </summary>
	public static class Time {
		public static float time {
			get { return Engine.frameCount * Engine.FrameTime; }
		}

		public static float deltaTime {
			get { return Engine.FrameTime; }
		}
	}

	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch {
		public TouchPhase phase;
	}

	/// <summary>
	/// One finger: a tap is a touch that begins, with mouse button 0 going down, on one frame and
	/// ends, with the button going up, on the next.
	/// </summary>
	public static class Input {
		internal static TouchPhase? touchPhase;

		public static bool multiTouchEnabled;

		public static int touchCount {
			get { return touchPhase == null ? 0 : 1; }
		}

		public static Touch GetTouch(int index) {
			if (index >= touchCount) {
				throw new ArgumentException("Index out of bounds.");
			}
			return new Touch { phase = touchPhase.Value };
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && touchPhase == TouchPhase.Began;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && touchPhase == TouchPhase.Ended;
		}
	}

	/// <summary>
	/// The host sets the screen size.
	/// </summary>
	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Application {
		/// <summary>
		/// Loads the level with that build index at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index) {
			Engine.RequestLevel(index);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Seeded once per engine reset, so a run repeats.
	/// </summary>
	public static class Random {
		public static float Range(float min, float max) {
			return min + (float)Engine.random.NextDouble() * (max - min);
		}
	}

	public static class Mathf {
		public static float Repeat(float t, float length) {
			return t - (float)Math.Floor(t / length) * length;
		}
	}
}
