/*
 * UX test component exposing an avatar image set, a battle status set and a testable item list.
 * Its AfterAwake does nothing.
 */
using Fenremex.App.SplashBattle;
using Fenremex.App.User;
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;

namespace Fenremex.TDD.UX
{
	
	public class ux_ParentHome_SplashBattle : MonoBehaviourV2
	{
		[Inject]
		private Babel babel = null;

		public UserAvatarModelSet imagesSet;
		public BattleItemStatusSet statuses;

		//UI setup
		public TestableItemList testableItems;
		
		
		protected override void AfterAwake()
		{

		}
	}
}
