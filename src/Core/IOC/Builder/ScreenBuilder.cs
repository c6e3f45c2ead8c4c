using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fenremex.Core.IOC.Builder {

	/// <summary>
	/// Builds one screen from a prefab, held in an inspector field. The prefab is the tablet one
	/// when the graph's IScreenPrefabChooser says tablet and there is one, else the phone one.
	/// The screen is instantiated once, under the graph's "go://ui-target", and kept until it
	/// is destroyed; every call other than Build leaves an unbuilt builder as it is.
	/// </summary>
	[Serializable]
	public class ScreenBuilder {
		private const string UITarget = "go://ui-target";

		public GameObject phonePrefab;
		public GameObject tabletPrefab;

		/// <summary>
		/// Built screens by prefab name, so every builder of the same prefab (a workflow's and a
		/// transition's) reaches the one screen on display.
		/// </summary>
		private static readonly Dictionary<string, GameObject> screens = new Dictionary<string, GameObject>();

		private GameObject screen {
			get {
				GameObject built;
				return phonePrefab != null && screens.TryGetValue(phonePrefab.name, out built) && built != null ? built : null;
			}
			set { screens[phonePrefab.name] = value; }
		}

		public string GameObjectName {
			get { return screen != null ? screen.name : null; }
		}

		/// <summary>
		/// Instantiates the screen if it does not exist, and activates it.
		/// </summary>
		public ScreenBuilder Build() {
			if (screen == null) {
				ObjectGraph graph = ObjectGraph.main;
				GameObject prefab = phonePrefab;
				if (graph.Get<IScreenPrefabChooser>().WhichOne == ScreenSize.tablet && tabletPrefab != null) {
					prefab = tabletPrefab;
				}
				screen = UnityEngine.Object.Instantiate(prefab, graph.Get<RectTransform>(UITarget), false);
			}
			screen.SetActive(true);
			return this;
		}

		/// <summary>
		/// The first T on the screen or in its hierarchy, nearest to the root first; default when
		/// there is none or the screen is not built.
		/// </summary>
		public T Resolve<T>() {
			if (screen == null) return default(T);
			return Hierarchy.FindComponent<T>(screen);
		}

		public T GetComponent<T>() {
			if (screen == null) return default(T);
			return screen.GetComponent<T>();
		}

		/// <summary>
		/// Sets the trigger on the Animator at the screen's root.
		/// </summary>
		public ScreenBuilder SetTrigger(string trigger) {
			if (screen != null) {
				Animator animator = screen.GetComponent<Animator>();
				if (animator != null) animator.SetTrigger(trigger);
			}
			return this;
		}

		public void SetScreenActive(bool active) {
			if (screen != null) screen.SetActive(active);
		}

		public void DeactivateScreen() {
			SetScreenActive(false);
		}

		public void DestroyScreen() {
			if (screen == null) return;
			UnityEngine.Object.Destroy(screen);
			screen = null;
		}

		/// <summary>
		/// Destroys the screen; the next Build instantiates it again.
		/// </summary>
		public void Unload() {
			DestroyScreen();
		}

		public ScreenBuilder SetAsFirstSibling() {
			if (screen != null) screen.transform.SetAsFirstSibling();
			return this;
		}

		public ScreenBuilder SetAsLastSibling() {
			if (screen != null) screen.transform.SetAsLastSibling();
			return this;
		}
	}
}
