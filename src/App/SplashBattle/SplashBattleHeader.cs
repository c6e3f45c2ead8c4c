/*
 * Forwards each splash battle state update to both the home and away header panels, and each panel
 * picks its own side's data from the shared state.
 */
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.App.User;
using Fenremex.App.Mission;


namespace Fenremex.App.SplashBattle
{
	public class SplashBattleHeader : MonoBehaviourV2
	{
		public HeaderPanel homePanel;
		public HeaderPanel awayPanel;

		public void ApplyModel_Avatar(SplashBattleState model)
		{
			homePanel.ApplyModel_Avatar(model);
			awayPanel.ApplyModel_Avatar(model);
		}


		public void ApplyModel(SplashBattleState model)
		{
			homePanel.ApplyModel(model);
			awayPanel.ApplyModel(model);
		}


		public void ApplyModel_Winner(SplashBattleState model)
		{
			homePanel.ApplyModel_Winner(model);
			awayPanel.ApplyModel_Winner(model);
		}
	}
}
