/*
 * A fallback IScreenHUDCompliment that only writes a debug log line for each of abort, retry,
 * cancel and done. ScreenHUD_UI installs one in AfterAwake when no compliment has been set.
 */
using Fenremex.Core.Network;
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;
using Fenremex.Core;

namespace Fenremex.App.UI
{
    public class MockIScreenHUDCompliment : IScreenHUDCompliment
    {
        protected IScreenHUD_UI hud;

        SmartLogger Logger = SmartLogger.GetLogger<MockIScreenHUDCompliment>();

        public MockIScreenHUDCompliment(IScreenHUD_UI hud)
        {
            this.hud = hud;
        }

        void IScreenHUDCompliment.OnAbort()
        {
            Logger.Debug("------- on abort");
        }

        void IScreenHUDCompliment.OnRetry()
        {
            Logger.Debug("------- on retry");
        }


        void IScreenHUDCompliment.OnCancel()
        {
            Logger.Debug("-------- on cancel");
        }

        void IScreenHUDCompliment.OnDone()
        {
            Logger.Debug("-------- on done");
        }
    }
}
