/*
 * Screen that plays a regular mission. Enabling it registers its MissionPlayerManager on the bus,
 * and disabling it unregisters the manager and unloads unused assets. A current-mission model
 * applies the header skin and starts the manager, and progress updates are copied into the mission
 * item and the header. Going back pauses the victory music, resets the manager and, only if
 * progress was updated, announces the item's changed state.
 */
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.Network;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.Mission
{
	public class MissionPlayer : MonoBehaviourV2, IWorkflowScreen
	{
		[InjectComponent("missionHeader")]
		MissionHeader missionHeader;
		[InjectComponent("screenWorkflow")]
		QuestionScreensWorkflow workflow;
		[Inject] MissionPlayerManager manager;
		MissionItemModel missionItemModel;
		public Image backgroundImage;

		/// <summary>
		/// Cleared when a mission starts and set by the first progress update.
		/// </summary>
		bool progressUpdated;

		public MissionPlayer()
		{

		}

		void IWorkflowScreen.WhenBack()
		{
			bus.Publish("cmd://music/pause", new AudioPauseModel { pausedClipName="sfx://mission/end-victory", willStartFromZero = true});
			manager.ResetState();

			// If the mission has not updated the progress yet,
			// do not update the screens behind
			if (progressUpdated) {
				bus.DelayedPublish("cmd://mission-item/state/changed", missionItemModel);
			}
		}

		string IWorkflowScreen.GetPreferredTransition()
		{
			return "WipeOutToBottom";
		}

		protected override void AfterAwake()
		{
			workflow.SetCoinTravelAnimation(true);
			workflow.SetAudioFeedback(true);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			bus.Register(manager);
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			bus.UnRegister(manager);

			Resources.UnloadUnusedAssets();
		}

		[Subscribe("model://current/mission")]
		public void StartMission(MissionItemModel missionItemModel)
		{
			progressUpdated = false;
			this.missionItemModel = missionItemModel;
			missionHeader.ApplySkin(missionItemModel.skin);
			manager.StartMission(missionItemModel);
		}

		[Subscribe("cmd://mission-playlist/ready")]
		public void WhenPlaylistReady()
		{
			backgroundImage.enabled = false;
		}

		[Subscribe("cmd://mission/progress/updated")]
		public void MissionProgressUpdated(MissionProgressState progress)
		{
			progressUpdated = true;
			// Copies the session-ended flag and completion ratio into the item model that WhenBack
			// publishes.
			missionItemModel.UpdateModel(progress.session_ended, progress.percent_completed_ratio);
			missionHeader.ApplyModel(progress);
		}
	}
}
