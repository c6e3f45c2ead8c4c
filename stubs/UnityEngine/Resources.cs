// Stand-in for UnityEngine's Resources: the project ships no resources, so Load gives what was registered for the path (Register), a blank placeholder for art (Sprite, Texture2D, Texture, AudioClip, Font), and null for anything else.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Resources {
		private static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

		/// <summary>Makes Load(path) return asset (for the start program and tests).</summary>
		public static void Register(string path, Object asset) {
			registered[path] = asset;
		}

		public static T Load<T>(string path) where T : Object {
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path) {
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance) {
			Object asset;
			if (registered.TryGetValue(path, out asset) && asset != null && systemTypeInstance.IsInstanceOfType(asset)) return asset;
			return BlankArt(systemTypeInstance, path);
		}

		public static ResourceRequest LoadAsync(string path) {
			return new ResourceRequest();
		}

		public static AsyncOperation UnloadUnusedAssets() {
			return new AsyncOperation(true);
		}

		internal static Object BlankArt(Type type, string name) {
			if (type == typeof(Texture2D) || type == typeof(Texture)) return BlankTexture(name);
			if (type == typeof(Sprite)) {
				Texture2D texture = BlankTexture(name);
				Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
				sprite.name = name;
				return sprite;
			}
			if (type == typeof(AudioClip)) return new AudioClip(name, 1f);
			if (type == typeof(Font)) return new Font(name);
			return null;
		}

		private static Texture2D BlankTexture(string name) {
			Texture2D texture = new Texture2D(4, 4);
			texture.name = name;
			return texture;
		}
	}
}
