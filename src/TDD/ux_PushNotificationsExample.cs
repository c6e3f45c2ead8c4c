/*
 * A MonoBehaviourV2 whose only member is an injected PushNotificationManager field; it declares no
 * methods.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.WebRequestV3;
using Fenremex.Core.WebRequestV3.WebRequesters;
using Fenremex.App.Modules.Cache;
using Fenremex.App.Services;
using Fenremex.App.PushNotifications;

namespace Fenremex.TDD
{
    public class ux_PushNotificationsExample : MonoBehaviourV2
    {
        [Inject]
        PushNotificationManager pushNotificationManager;
    }
}
