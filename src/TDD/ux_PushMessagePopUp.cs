/*
 * Test harness for the notification banner under the /components/push-message case; it finds the
 * banner child named NotificationMessage.
 */
using Fenremex.Core.IOC;
using Fenremex.App.PushNotifications;
using Fenremex.App.NotificationMessage;

namespace Fenremex.TDD
{
    public class ux_PushMessagePopUp : ComponentTester<NotificationMessageModel>
    {
        [InjectComponent("NotificationMessage")]
        NotificationMessage pushMessage;

        override protected string TestCaseURL
        {
            get
            {
                return "/components/push-message";
            }
        }

        private void ApplyModel(NotificationMessageModel model)
        {
        }
    }
}
