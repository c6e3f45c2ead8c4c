/*
 * Holds the keys sent by the update and skip buttons of the update screen.
 */
namespace Fenremex.App.UpdateApp
{
    public static class SignalsUpdateApp
    {
        public const string CLICK_BUTTON_UPDATE = "cmd://update-screen/update";
        public const string CLICK_BUTTON_SKIP = "cmd://update-screen/skip-update";
    }
}
