/*
 * Shows the lane-chooser feedback question with two answer buttons and reports the chosen answer.
 * ApplyModel must run first: it keeps the lane-chooser model, fills and styles the label, and
 * gives both buttons the same click command. A click is handled by OnClickFeeback, which logs the
 * answer with the model's coins token through the analytics command and then publishes the command
 * that advances the lane chooser. Every time the component is enabled, its animator replays the
 * wipe-in animation.
 */
using Fenremex.App.ThreeWayQ.Stats.Models;
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.ThreeWayQ.Stats
{
	public class ThreeWayQFeedback : MonoBehaviourV2
	{
		[Inject]
		private Core.i18n.Babel babel;

		[InjectComponent("lblQuestion")]
		private Text lblQuestion;

		[InjectComponent("btnRight")]
		private ActionButton btnRight;

		[InjectComponent("btnLeft")]
		private ActionButton btnLeft;

		public SkinModel questionSkinBuilder;
		public Animator animator;

		private Mission.LaneChooserModel laneChooserModel;

		protected override void OnEnable()
		{
			base.OnEnable();
			animator.Play("WipeInFromBottom");
		}

		/// <summary>
		/// Keeps the whole lane-chooser model, not only its feedback part, because the click
		/// handler later needs its coins token.
		/// </summary>
		public void ApplyModel(Mission.LaneChooserModel laneChooserModel)
		{
			this.laneChooserModel = laneChooserModel;
			var model = laneChooserModel.lane_chooser_feedback;

			lblQuestion.text = model.question;
			lblQuestion.color = this.questionSkinBuilder.button_text;
			lblQuestion.alignment = TextAnchor.MiddleCenter;
			lblQuestion.verticalOverflow = VerticalWrapMode.Truncate;
			lblQuestion.resizeTextForBestFit = true;

			// Both buttons publish one shared command and differ only in source and text, which
			// both hold that button's answer string.
			btnRight.ApplyModel(new ButtonModel
			{
				command = "cmd://3wayq/Feedback/Click",
				source = model.right_button,
				text = model.right_button
			});

			btnLeft.ApplyModel(new ButtonModel
			{
				command = "cmd://3wayq/Feedback/Click",
				source = model.left_button,
				text = model.left_button
			});
		}

		/// <summary>
		/// Reads laneChooserModel, so ApplyModel must have run first. The analytics event is
		/// published before the lane chooser is told to move on.
		/// </summary>
		[Subscribe("cmd://3wayq/Feedback/Click")]
		public void OnClickFeeback(string answerText)
		{
			var payload = new ThreeWayQLogFeedbackModel(
				laneChooserModel.lane_chooser_coins_token,
				answerText
			);
			bus.Publish("cmd://analytics/log-event", payload.AsDictionary());

			bus.Publish("cmd://lane-chooser/next");
		}
	}
}
