/*
 * Turns splash-battle result and challenge notifications into banner models and keeps the parsed
 * notification for later. After a tap it requests the opponents list. When the list arrives, it
 * looks for the notifying opponent, starts that battle if found, and then always publishes
 * push-notifications/handled.
 */
using Fenremex.Core.IOC;
using Fenremex.App.PushNotifications;
using Fenremex.App.SplashBattle;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;
using SimpleJson;
using UnityEngine;

namespace Fenremex.App.NotificationMessage
{
    public class SplashBattleNotificationMessageManager : INotificationMessageManager
    {
        SmartLogger logger = SmartLogger.GetLogger<SplashBattleNotificationMessageManager>();

		private const string kSplashBattleResult = "splash_battle_result";
		private const string kSplashBattleChallenge = "splash_battle_challenge";

		private Bus bus;
		private SplashBattleNotificationModel splashBattleModel; 
        private NotificationMessageUIModel notificationModel;
    	private BattleItemStatusSet battleItemStatus;

        [Inject]
        private Lazy<OpponentsManager> opponentsManager;

        public string type;
        /// <summary>
        /// Set by NotificationMessageManager on a tap and cleared when it handles
        /// push-notifications/handled.
        /// </summary>
        public bool wasTapped { get; set; }

        [Inject]
        public SplashBattleNotificationMessageManager(Bus bus, BattleItemStatusSet battleItemStatus)
        {
            this.bus = bus;
            this.battleItemStatus = battleItemStatus;

            // Registered here so that the opponents-list subscription is live from construction.
            bus.Register(this);
        }

		public NotificationMessageUIModel ProcessModel(NotificationMessageModel model)
        {
            logger.Debug("Processing model...");

            // Only accept splash battle result and challenge models
            // If it's not for us, return null to say to the manager, this is not yours.
            if (model.notification_type != kSplashBattleResult && model.notification_type != kSplashBattleChallenge)
                return null;

            // type and splashBattleModel are kept so the later opponents-list reply can find the
            // opponent.
            type = model.notification_type;

            splashBattleModel = SimpleJSON.DeserializeObject<SplashBattleNotificationModel>(model.notification_content);
            // Read and converted separately from the general deserialisation. Convert.ToDateTime
            // throws FormatException on a string it cannot parse.
            splashBattleModel.notification_time = System.Convert.ToDateTime(model.notification_content["notification_time"]);

			// Create ui model using JSON deserializer and create a proper model from that
			NotificationMessageUIModel notificationMessageUIModel = SimpleJSON.DeserializeObject<NotificationMessageUIModel>(model.notification_content);

			// Overwrite the parsed sprite with the sprite for the notification type
			if(model.notification_type == kSplashBattleResult)
			{
				notificationMessageUIModel.sprite = this.battleItemStatus.NameToSprite("result_available");
			}
			else if(model.notification_type == kSplashBattleChallenge)
			{
				notificationMessageUIModel.sprite = this.battleItemStatus.NameToSprite("challenged");
			}
				
			return notificationMessageUIModel;
        }
	
        public void TapCommand()
        {
			logger.Debug("Tap Command");
            opponentsManager.Get().GetOpponents();
        }

        public void DismissCommand()
        {
        }

        public void HideCommand()
        {
        }

        [Subscribe("model://opponents-list/updated")]
        public void OpponentsListUpdated(OpponentsScreenModel opponentsScreenModel)
        {
            logger.Debug("OpponentsListUpdated");

            // List updates that were not preceded by a tap are ignored.
            if (!wasTapped)
                return;

            if (splashBattleModel == null)
            {
                // Nothing to match, but the handled command still frees the manager for the next
                // message.
                bus.Publish("cmd://push-notifications/handled");
                return;
            }

            int count = opponentsScreenModel.battleItems.Count;
            for (int i = 0; i < count; i++)
            {
                BattleItemModel splashBattleItemModel = opponentsScreenModel.battleItems[i];

                // Only the first entry with the notifying opponent's user id is used.
                if (splashBattleModel.opponent_user_id == splashBattleItemModel.user_id)
                {
                    this.bus.Publish("cmd://mission/start-splashbattle");
                    // The tile click is published delayed, after the mission-start command.
                    this.bus.DelayedPublish("cmd://opponents-list/battle-tile-clicked", splashBattleItemModel);
                    break;
                }
            }

            // Published whether or not a match was found; the stored model is cleared so a later
            // list update cannot reuse it.
            this.bus.Publish("cmd://push-notifications/handled");
            this.splashBattleModel = null;
        }

    }
}
