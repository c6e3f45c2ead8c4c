/*
 * A test harness that starts one fixed mission. Its Start button sends mission-playlist/start, the
 * handler passes a hard-coded mission item to the mission player, and the button hides when
 * mission-playlist/ready arrives.
 */
using Fenremex.App.UI;
using Fenremex.App.Mission;
using Fenremex.Core.IOC;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;


namespace Fenremex.App.Mission
{
	public class ux_MissionPlayer : MonoBehaviourV2
	{
		[InjectComponent("missionPlayer")]
		MissionPlayer missionPlayer;

		[InjectComponent("startButton")]
		ActionButton startButton;

		override protected void AfterAwake()
		{
			startButton.ApplyModel(
				new ButtonModel
				{
					command = "cmd://mission-playlist/start",
					text = "Start"
				}
			);
		}

		[Core.ZeroQ.Subscribe("cmd://mission-playlist/start")]
		public void OnStart()
		{
			// The href is fixed, so every start plays the same mission.
			var item = new MissionItemModel
			{
				href = "/v2/missies/rekenen/basisrekenen/6541-delen/20177-zjw4-level-1"
			};


			missionPlayer.StartMission(item);
		}

		[Core.ZeroQ.Subscribe("cmd://mission-playlist/ready")]
		public void OnStarted()
		{
			startButton.gameObject.SetActive(false);
		}

	}
}
