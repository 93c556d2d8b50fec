// Stand-in for the Unity engine (UnityEngine): loads the placeholder assets in the Resources folder
// that ships beside the program. A prefab is a text file naming its components, one a line; a
// texture is an image file.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

		/// <summary>
		/// Returns the same asset on every load until it is unloaded, and null for a name that is
		/// not there.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) {
			string key = systemTypeInstance.Name + "/" + path;
			Object asset;
			if (!_loaded.TryGetValue(key, out asset)) {
				asset = systemTypeInstance == typeof(GameObject) ? LoadPrefab(path) : LoadTexture(path);
				if (asset != null) {
					_loaded[key] = asset;
				}
			}
			return asset;
		}

		public static void UnloadAsset(Object assetToUnload) {
			foreach (KeyValuePair<string, Object> loaded in new List<KeyValuePair<string, Object>>(_loaded)) {
				if (loaded.Value == assetToUnload) {
					_loaded.Remove(loaded.Key);
				}
			}
		}

		internal static void Clear() {
			_loaded.Clear();
		}

		private static string AssetFile(string path, string extension) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
			return File.Exists(file) ? file : null;
		}

		private static GameObject LoadPrefab(string path) {
			string file = AssetFile(path, ".prefab");
			if (file == null) {
				return null;
			}
			GameObject prefab = Engine.NewPrefab(path);
			foreach (string line in File.ReadAllLines(file)) {
				if (line.Trim().Length > 0) {
					prefab.AddComponent(Engine.FindType(line.Trim()));
				}
			}
			return prefab;
		}

		private static Texture2D LoadTexture(string path) {
			return AssetFile(path, ".png") == null ? null : new Texture2D { name = path };
		}
	}
}
