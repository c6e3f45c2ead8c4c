/*
 * Lists the states of a message: not seen, seen or dismissed.
 */
namespace Fenremex.App.PushNotifications
{
    public enum message_status
    {
        NOT_SEEN,
        SEEN,
        DISMISSED
    }
}
