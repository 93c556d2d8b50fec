// Stand-in for the Unity engine (UnityEngine): components, behaviours, scripts and transforms.
using System.Collections;

namespace UnityEngine {
	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		#region Properties

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public Camera camera {
			get { return GetComponent<Camera>(); }
		}

		#endregion

		#region Functions

		public Component GetComponent(System.Type type) {
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component Clone() {
			return (Component)MemberwiseClone();
		}

		#endregion
	}

	public class Behaviour : Component {
		private bool _enabled = true;
		internal bool isAwake;
		internal bool isStarted;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) {
					return;
				}
				_enabled = value;
				if (!value && isAwake && gameObject.isRunning) {
					Engine.Send(this, "OnDisable", null);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		#region Coroutines

		public Coroutine StartCoroutine(IEnumerator routine) {
			return Engine.StartCoroutine(this, routine);
		}

		/// <summary>
		/// Starts the coroutine method of that name, which may be private.
		/// </summary>
		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value) {
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName, value));
		}

		#endregion
	}

	/// <summary>
	/// Position, rotation and scale of an object; objects have no parents here, so local and world
	/// values are the same.
	/// </summary>
	public sealed class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.Euler(0f, 0f, 0f);
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Vector3 position {
			get { return localPosition; }
			set { localPosition = value; }
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			Vector3 angles = localRotation.eulerAngles;
			localRotation = Quaternion.Euler(angles.x + xAngle, angles.y + yAngle, angles.z + zAngle);
		}
	}

	public class Coroutine {
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
