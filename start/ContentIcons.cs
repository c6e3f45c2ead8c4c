using UnityEngine;

using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.TDD;

namespace Fenremex.Start {

	/// <summary>
	/// The component scenes' module that holds the local icon and sound lists (blank art under
	/// the names the test data uses) and binds them for the graph.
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

		[Provides(Name = "answerIcons")]
		[Singleton]
		public ImageItemList provideAnswerIcons() {
			return Icons("icon_taal", "icon_rekenen");
		}

		[Provides(Name = "answerAudios")]
		[Singleton]
		public AudioModelSet provideAnswerAudios() {
			AudioModelSet set = ScriptableObject.CreateInstance<AudioModelSet>();
			set.audioItems.Add(new AudioModel { audio_url = "/audio/taart.mp3", clip = Resources.Load<AudioClip>("taart") });
			return set;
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
