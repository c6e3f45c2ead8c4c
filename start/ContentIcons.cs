using UnityEngine;

using Fenremex.Core.IOC;
using Fenremex.TDD;

namespace Fenremex.Start {

	/// <summary>
	/// The component scenes' module that holds the local icon lists (blank art under the names
	/// the test data uses) and binds them for the graph.
	/// </summary>
	[SingletonModule]
	public class ContentIcons : MonoBehaviourV2 {

		protected override void AfterAwake() {
			graph.RegisterModule(this);
		}

		[Provides(Name = "contentIcons")]
		[Singleton]
		public ImageItemList provideContentIcons() {
			return Icons("icon_taal", "icon_rekenen");
		}

		[Provides(Name = "avatarIcons")]
		[Singleton]
		public ImageItemList provideAvatarIcons() {
			return Icons("avatar_1", "avatar_2");
		}

		public static ImageItemList Icons(params string[] names) {
			ImageItemList list = ScriptableObject.CreateInstance<ImageItemList>();
			foreach (string name in names) {
				list.imageItems.Add(new ImageItem { name = name, sprite = Resources.Load<Sprite>(name) });
			}
			return list;
		}
	}
}
