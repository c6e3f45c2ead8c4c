/*
 * Names the platforms push notifications distinguish: editor, Android and iOS.
 */
namespace Fenremex.App.PushNotifications
{
    public enum ePlatform
    {
        EDITOR,
        ANDROID,
        IOS
    }
}
