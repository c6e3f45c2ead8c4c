using UnityEngine;

using Fenremex.App.UI;
using Fenremex.Core.IOC;

namespace Fenremex.Start {

	/// <summary>
	/// The scene's module that holds the skin set asset (the colours of each subject's panels,
	/// bars and buttons) and binds it for the graph.
	/// </summary>
	[SingletonModule]
	public class Skins : MonoBehaviourV2 {

		protected override void AfterAwake() {
			graph.RegisterModule(this);
		}

		[Provides]
		[Singleton]
		public SkinSetData provideSkinSet() {
			SkinSetData set = ScriptableObject.CreateInstance<SkinSetData>();
			set.skins = new[] {
				Skin("azure", new Color(0.85f, 0.94f, 1f), new Color(0.2f, 0.55f, 0.9f)),
				Skin("ux_correct", new Color(0.85f, 1f, 0.85f), new Color(0.2f, 0.7f, 0.3f)),
				Skin("ux_incorrect", new Color(1f, 0.87f, 0.87f), new Color(0.85f, 0.25f, 0.25f))
			};
			// Loaded as the asset would be: its lookup is built when it is enabled.
			return Object.Instantiate(set);
		}

		private static SkinModel Skin(string name, Color light, Color strong) {
			SkinModel skin = ScriptableObject.CreateInstance<SkinModel>();
			skin.name = name;
			skin.panel = light;
			skin.track = light;
			skin.bar = strong;
			skin.button = strong;
			skin.button_text = Color.white;
			skin.button_down = light;
			skin.button_down_text = strong;
			skin.button_disabled = Color.gray;
			skin.button_disabled_text = Color.white;
			return skin;
		}
	}
}
