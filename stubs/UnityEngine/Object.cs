// Stand-in for the Unity engine (UnityEngine): objects, game objects and their components, with no
// rendering. Engine.cs runs them frame by frame.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name { get; set; }

		#region Static functions

		/// <summary>
		/// Clones a game object with its components, as the scene's prefabs are cloned.
		/// </summary>
		public static Object Instantiate(Object original) {
			return Engine.Clone((GameObject)original);
		}

		/// <summary>
		/// Destroys at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			Engine.Destroy(obj);
		}

		/// <summary>
		/// Keeps the object, or the component's object, when a level is loaded.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
			GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
			gameObject.isKept = true;
		}

		#endregion
	}

	public sealed class GameObject : Object {
		private bool _activeSelf = true;
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool isInScene;
		internal bool isKept;
		internal bool isDestroyed;

		public string tag = "Untagged";

		public GameObject(string name) : this(name, true) {
		}

		internal GameObject(string name, bool inScene) {
			this.name = name;
			isInScene = inScene;
			Attach(new Transform());
			if (inScene) {
				Engine.Register(this);
			}
		}

		#region Properties

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return _activeSelf; }
		}

		public Camera camera {
			get { return GetComponent<Camera>(); }
		}

		/// <summary>
		/// True while the object is in the running scene, active and not destroyed.
		/// </summary>
		internal bool isRunning {
			get { return isInScene && _activeSelf && !isDestroyed; }
		}

		#endregion

		#region Functions

		public void SetActive(bool value) {
			if (_activeSelf == value) {
				return;
			}
			_activeSelf = value;
			if (value) {
				Engine.Activated(this);
			} else {
				Engine.Deactivated(this);
			}
		}

		public Component GetComponent(Type type) {
			return components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component AddComponent(Type componentType) {
			Component component = (Component)Activator.CreateInstance(componentType);
			Attach(component);
			Engine.Added(component);
			return component;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		internal void Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
		}

		/// <summary>
		/// Calls the method of that name on every behaviour of the object, with the value if the
		/// method takes one.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			Engine.Send(this, methodName, value);
		}

		public static GameObject Find(string name) {
			return Engine.Find(name);
		}

		#endregion
	}
}
