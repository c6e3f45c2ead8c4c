/*
 * Hosts the notification banner and its Appear/Disappear animator. It opens on the
 * push-notifications show topic and animates out on the close topic. Deactivating the banner
 * publishes notification-message/done, which the manager uses to take the next queued message.
 */
using Fenremex.App.UI;
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;
using SimpleJson;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Fenremex.App.PushNotifications;

namespace Fenremex.App.NotificationMessage
{
    public class NotificationMessageContainer : MonoBehaviourV2
    {
        [InjectComponent("pushMessage")]
        NotificationMessage pushMessage;
        public Animator animator;

        NotificationMessageUIModel pushModel;

        public void ApplyModel(NotificationMessageUIModel model)
        {
            pushMessage.gameObject.SetActive(true);
            pushMessage.ApplyModel(model);
            AnimateIn();
        }

        public void AnimateIn()
        {
            pushMessage.gameObject.SetActive(true);
            animator.SetTrigger("Appear");
        }

        public void TimeOutClose()
        {
            // The Disappear trigger is skipped while the banner is being dragged, but the hide
            // command is published either way.
            if (pushMessage.animateable)
                AnimateOut();
            bus.Publish("cmd://notification-message/hide");
        }

        public void AnimateOut()
        {
            animator.SetTrigger("Disappear");
        }

        [Subscribe("cmd://push-notifications/show")]
        public void Open(NotificationMessageUIModel model)
        {
            // Also reactivates the banner, since DestroyMe leaves it inactive.
            ApplyModel(model);
        }

        [Subscribe("cmd://push-notifications/close")]
        public void Close()
        {
            AnimateOut();
        }

        public void DestroyMe()
        {
            pushMessage.gameObject.SetActive(false);
            // NotificationMessageManager and ForegroundState both subscribe to this topic;
            // together they clear the handling flag and move on to the next queued message.
            bus.Publish("cmd://notification-message/done");
        }
    }
}
