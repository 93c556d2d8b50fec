// Stand-in for the Unity engine (UnityEngine): the built-in components and assets the scripts use.
// Nothing is drawn and no sound device is used: an audio source prints the clip it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// An orthographic camera.
	/// </summary>
	public sealed class Camera : Behaviour {
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize = 5f;

		public static Camera main {
			get { return Engine.FindMainCamera(); }
		}

		/// <summary>
		/// The pixel of the screen that a world point falls on, y growing upward.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			float pixelWidth = rect.width * Screen.width;
			float pixelHeight = rect.height * Screen.height;
			float halfHeight = orthographicSize;
			float halfWidth = halfHeight * pixelWidth / pixelHeight;
			Vector3 centre = transform.position;
			return new Vector3(
				rect.x * Screen.width + (position.x - centre.x + halfWidth) / (2f * halfWidth) * pixelWidth,
				rect.y * Screen.height + (position.y - centre.y + halfHeight) / (2f * halfHeight) * pixelHeight,
				position.z - centre.z);
		}
	}

	public class Renderer : Component {
		public Material sharedMaterial;
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Material : Object {
		private readonly Dictionary<string, Vector2> _textureOffsets = new Dictionary<string, Vector2>();

		public Texture mainTexture;

		public Vector2 GetTextureOffset(string propertyName) {
			Vector2 offset;
			_textureOffsets.TryGetValue(propertyName, out offset);
			return offset;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) {
			_textureOffsets[propertyName] = offset;
		}
	}

	public sealed class Animator : Behaviour {
		public float speed = 1f;
	}

	public sealed class AudioClip : Object {
	}

	/// <summary>
	/// Prints the name of each clip it plays.
	/// </summary>
	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;

		public void Play() {
			Console.WriteLine("sound: " + clip.name + (loop ? " (looped)" : ""));
		}

		public void PlayOneShot(AudioClip clip) {
			if (clip != null) {
				Console.WriteLine("sound: " + clip.name);
			}
		}
	}

	public class Collider2D : Behaviour {
	}

	/// <summary>
	/// An axis-aligned box of that size around the object's position.
	/// </summary>
	public sealed class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1f, 1f);

		internal bool Overlaps(BoxCollider2D other) {
			Vector3 a = transform.position;
			Vector3 b = other.transform.position;
			return Math.Abs(a.x - b.x) * 2f < size.x + other.size.x && Math.Abs(a.y - b.y) * 2f < size.y + other.size.y;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public RequireComponent(Type requiredComponent) {
		}
	}
}
