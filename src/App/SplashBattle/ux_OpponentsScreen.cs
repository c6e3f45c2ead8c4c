/*
 * Builds the opponents list grouped by status. When an opponents-list update arrives,
 * BattleStatusList clears its categories and goes through the configured statuses in order, adding
 * a category only where some battle items carry that status name. Each category sets its
 * translated title and fills one row per item. The file also holds a test screen component that
 * only logs on wake-up.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core;
using Fenremex.App.User;
using SimpleJson;

namespace Fenremex.App.SplashBattle
{
	public class BattleItemCategoryList : MonoBehaviourV2
	{
		[InjectComponent("Title")]
		Text title;

		[InjectComponent("BattleItems")]
		Builder.ListBuilder battleItemsList;

		[Inject]
		Fenremex.Core.i18n.Babel babel;

		public void ApplyModel(List<BattleItemModel> battleItems, BattleItemStatus status)
		{
			title.text = babel.GetText(status.list_title);

			// Rows are resolved by index 0 to Count - 1 after Ensure is called with the item
			// count.
			battleItemsList.Ensure(battleItems.Count);
			for (int i = 0; i < battleItems.Count; i++)
			{
				BattleItem item = battleItemsList.Resolve<BattleItem>(i);
				item.ApplyModel(battleItems[i]);
			}
		}
	}
}

namespace Fenremex.TDD.UX
{
	public class ux_BattleStatusScreen : MonoBehaviourV2
	{
		public UserAvatarModelSet dataSet;
		public TestableItemList testSet;

		[InjectComponent("battleStatusScreen")]
		App.SplashBattle.BattleStatusList battleStatusList;

		override protected void AfterAwake()
		{
			logger.Debug("---Start");
		}

	}

}

namespace Fenremex.App.SplashBattle
{
	public class BattleStatusList : MonoBehaviourV2
	{

		[Inject]
		OpponentsManager opponentsManager;

		[InjectComponent("BattleItemsCategories")]
		Builder.ListBuilder battleItemsCategoriesList;

		public BattleItemStatusSet statusData;

		[ZeroQ.Subscribe("model://opponents-list/updated")]
		public void UpdateBattleItemsCategories(OpponentsScreenModel model)
		{
			// Removes the previous categories, so each update rebuilds the list.
			battleItemsCategoriesList.RemoveAll();

			foreach (var battleItemStatus in statusData.statuses)
			{
				// Matching is by exact status name; items whose status matches no configured
				// status are never shown.
				var battleItemsByStatus = model.battleItems.Where(x => x.status == battleItemStatus.name);
				if (battleItemsByStatus.Count() > 0)
				{
					BattleItemCategoryList battleItemCategoryListGameObject =
						battleItemsCategoriesList.Resolve<BattleItemCategoryList>();

					battleItemCategoryListGameObject.ApplyModel(battleItemsByStatus.ToList(), battleItemStatus);
				}
			}

		}


	}

}
