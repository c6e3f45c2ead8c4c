using Fenremex.App.UI;
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using Fenremex.Core.Network;

namespace Fenremex.App.NotificationMessage
{
    /// <summary>
    /// The notification banner view. ApplyModel fills in the text, colours, icon and close command.
    /// A drag upward past 50 units flings the banner off and closes it after two seconds, and a tap
    /// publishes the tapped command that the manager forwards to the message handler.
    /// </summary>
    public class NotificationMessage : MonoBehaviourV2, IEventSystemHandler, IPointerClickHandler, IEndDragHandler, IBeginDragHandler
    {
        /// <summary>
        /// Cleared while the banner is being dragged, so NotificationMessageContainer.TimeOutClose
        /// does not animate it out under the user's finger.
        /// </summary>
        public bool animateable = true;

        [InjectComponent("closeButton")]
        private CommandButton closeButton;

        [InjectComponent("closeButton")]
        private Image closeImg;
        public Color textColor;
        public Sprite closeIcon;

        [InjectComponent("message")]
        private Text messageText;

        public Image stateImage;

        [Inject("SafestOAuth2")]
        private IApiService apiService;

        public ScrollRect scroller;
        private float beginScrollYPos;
        /// <summary>
        /// The limit for the start Y minus the end Y. Screen Y grows upward, so a value below this
        /// means an upward drag of more than 50.
        /// </summary>
        private const float scrollReactDelta = -50f;

        public void ApplyModel(NotificationMessageUIModel model)
        {
            messageText.text = model.message;
            messageText.color = textColor;
            closeImg.color = textColor;
            closeImg.sprite = closeIcon;
            closeButton.command = "cmd://push-notifications/close";
            stateImage.sprite = model.sprite;
            // Puts the scroller back to Elastic, since ScrollAnimateUp leaves it Unrestricted.
            scroller.movementType = ScrollRect.MovementType.Elastic;
        }

        IEnumerator ScrollAnimateUp()
        {
            scroller.movementType = ScrollRect.MovementType.Unrestricted;
            // Unrestricted movement lets this velocity carry the banner off screen instead of
            // springing back.
            scroller.velocity = new Vector2(0, 1000);
            yield return new WaitForSeconds(2);
            bus.Publish("cmd://push-notifications/close");
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            beginScrollYPos = eventData.position.y;
            animateable = false;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // E.g. a drag from y 200 to y 300 gives -100, which is below -50 and flings the banner
            // away. A drag to y 230 gives -30, and the banner stays.
            if (beginScrollYPos - eventData.position.y < scrollReactDelta)
            {
                StartCoroutine(ScrollAnimateUp());
                // animateable stays false after a fling, so a later timeout does not trigger a
                // second disappear animation.
                beginScrollYPos = 0.0f;
            }
            else
            {
                animateable = true;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            bus.Publish("cmd://notification-message/tapped");
        }
    }
}
