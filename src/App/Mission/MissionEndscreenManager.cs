/*
 * Switches the mission end screen between its four panels, keeping only one active at a time.
 * ApplyModel fills every panel from one MissionEndscreenModel and opens the mission panel. Each
 * later panel opens on a bus message published by the previous panel's StartNextOne, in the order
 * mission, XP, coins, next mission. Every Show method first disables all panels, so the order of
 * the messages decides what is visible.
 */
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.UI;


namespace Fenremex.App.Mission
{
	public class MissionEndscreenManager : MonoBehaviourV2, IMissionScreen
	{
		[InjectComponent("nextMission")]
		private MissionEndscreenNextMissionManager nextMissionScreen;
		[InjectComponent("coins")]
		private MissionEndscreenCoinsManager coinsScreen;
		[InjectComponent("xpShield")]
		private MissionEndscreenXPManager xpScreen;
		[InjectComponent("cloudVink")]
		private MissionEndscreenCloudVinkManager vinkScreen;

	
		protected override void AfterAwake ()
		{
			this.DisableAllScreen ();
		}

		public void ApplyModel (object model, MissionContext context)
		{
			// The cast throws InvalidCastException if the model is of another type.
			MissionEndscreenModel m = (MissionEndscreenModel)model;
			ApplyModel (m);

			// Stores the context and suggested mission on the next-mission panel, which needs them
			// when it is shown and when its button is tapped.
			this.nextMissionScreen.ApplyModel (model, context);	
		}

		public void ApplyModel (MissionEndscreenModel model)
		{
			this.vinkScreen.ApplyModel (model.current_mission);
			this.nextMissionScreen.ApplyModel (model.suggested_mission);
			this.coinsScreen.ApplyModel (model.progress);
			this.xpScreen.ApplyModel (model.progress);
			this.ShowVinkScreen ();
		}

		private	void DisableAllScreen()
		{
			this.vinkScreen.DisableObject ();
			this.nextMissionScreen.DisableObject ();
			this.coinsScreen.DisableObject ();
			this.xpScreen.DisableObject ();
		}

		[Subscribe("model://current/mission-endscreen/show/next-mission")]
		public	void ShowNextMissionScreen()
		{
			this.DisableAllScreen ();
			this.nextMissionScreen.gameObject.SetActive (true);
		}

		[Subscribe("model://current/mission-endscreen/show/coin")]
		public void ShowCoinScreen()
		{
			this.DisableAllScreen ();
			this.coinsScreen.Activate ();
		}
			
		[Subscribe("model://current/mission-endscreen/show/xp")]
		public void ShowXPScreen()
		{
			this.DisableAllScreen ();
			this.xpScreen.Activate ();
		}

		public void ShowVinkScreen()
		{
			this.bus.Publish("cmd://music/play", "sfx://mission/end-victory");
			this.DisableAllScreen ();
			this.vinkScreen.gameObject.SetActive (true);
		}
	}
}
