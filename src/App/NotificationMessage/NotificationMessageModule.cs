using Fenremex.App.SplashBattle;
using Fenremex.Core.IOC;

namespace Fenremex.App.NotificationMessage
{
    /// <summary>
    /// Provides the battle status asset whose sprites the splash battle notifications show. It must
    /// wake before anything asks for the NotificationMessageManager.
    /// </summary>
    [SingletonModule]
    public class NotificationMessageModule : MonoBehaviourV2
    {
        public BattleItemStatusSet battleItemStatusSet;

        protected override void AfterAwake()
        {
            graph.RegisterModule(this);
        }

        [Provides]
        [Singleton]
        public BattleItemStatusSet provideBattleItemStatusSet()
        {
            return battleItemStatusSet;
        }
    }
}
