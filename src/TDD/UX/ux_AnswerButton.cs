/*
 * Manual test scene for TextAnswerButton. On awake it queues appear animations on the timeline and
 * fills five single-select and two multiselect buttons with sample text, two of them with mock
 * audio. Public methods let the scene trigger appear, disappear, right and wrong states and extra
 * timeline entries by hand.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.TDD;
using Fenremex.App;
using Fenremex.App.Arcade;
using Fenremex.Core.i18n;
using Fenremex.Core;
using Fenremex.App.Login;

using Fenremex.App.QuestionType_Choice;

namespace Fenremex.TDD.UX
{
    public class ux_AnswerButton : MonoBehaviourV2
    {
		[Inject]
		ITimelineManager timeline;

		[InjectComponent ("selectButton1")]
		TextAnswerButton selectButton1;

		[InjectComponent ("selectButton2")]
		TextAnswerButton selectButton2;

		[InjectComponent ("selectButton3")]
		TextAnswerButton selectButton3;

		[InjectComponent ("selectButton4")]
		TextAnswerButton selectButton4;

		[InjectComponent ("selectButton5")]
		TextAnswerButton selectButton5;

		[InjectComponent ("multiButton1")]
		TextAnswerButton multiButton1;

		[InjectComponent ("multiButton2")]
		TextAnswerButton multiButton2;

		/// <summary>
		/// Must hold at least two audio items, since buttons 1 and 2 read indexes 0 and 1.
		/// </summary>
		public AudioModelSet mockAudio;

		protected override void AfterAwake ()
		{
			// Timelines are queued before the models are applied; both happen in this awake call,
			// before the queued appear callbacks run.
			timeline.Add (new System.Action[] { 
				selectButton1.Appear,
				selectButton2.Appear,
				selectButton3.Appear,
				selectButton4.Appear
			}, 30, 100);
			timeline.Add (selectButton5.Appear, 100);

			timeline.Add (new System.Action[] { 
				multiButton1.Appear,
				multiButton2.Appear,
			}, 10, 0);

			selectButton1.ApplyModel(new ContentModel() {
				is_multiselect = false,
				text = "Olifant",
				audio_url_clip = mockAudio.audioItems [0].clip
			});
			selectButton2.ApplyModel(new ContentModel() {
				is_multiselect = false,
				text = "<u>Beren</u>",
				audio_url_clip = mockAudio.audioItems [1].clip
			});
			selectButton3.ApplyModel(new ContentModel() {
				is_multiselect = false,
				text = "Koalas"
			});
			selectButton4.ApplyModel(new ContentModel() {
				is_multiselect = false,
				text = "Slangen"
			});
			selectButton5.ApplyModel (new ContentModel () {
				is_multiselect = false,
				text = "Schildpadden"
			});


			multiButton1.ApplyModel(new ContentModel() {
				is_multiselect = true,
				text = "Tijger"
			});
			multiButton2.ApplyModel(new ContentModel() {
				is_multiselect = true,
				text = "Leeuw"
			});
		}

		/// <summary>
		/// Adds extra entries, one with a numeric delay and one with a string argument, to check
		/// how the timeline handles them.
		/// </summary>
		public void OnAddMoreTimelines() {
			timeline.Add (selectButton5.Appear, 10);
			timeline.Add (selectButton4.Appear, "-10");

		}

		public void OnDisappear() {
			selectButton1.Disappear();
			selectButton2.Disappear();
			selectButton3.Disappear();
			selectButton4.Disappear();
			selectButton5.Disappear();
		}

		public void OnAppear() {
			selectButton1.Appear();
			selectButton2.Appear();
			selectButton3.Appear();
			selectButton4.Appear();
			selectButton5.Appear();
		}

		public void OnCorrect() {
			selectButton1.SetAnsweredCorrect();
			selectButton2.SetAnsweredCorrect();
			selectButton3.SetAnsweredCorrect();
			selectButton4.SetAnsweredCorrect();
			selectButton5.SetAnsweredCorrect();
		}

		public void OnWrong() {
			selectButton1.SetAnsweredWrong();
			selectButton2.SetAnsweredWrong();
			selectButton3.SetAnsweredWrong();
			selectButton4.SetAnsweredWrong();
			selectButton5.SetAnsweredWrong();
		}

		/// <summary>
		/// Shows one right and one wrong multiselect result side by side.
		/// </summary>
		public void ValidateMulti() {
			multiButton1.SetAnsweredCorrect();
			multiButton2.SetAnsweredWrong();
		}
	}
}
