/*
 * Stands in for the screen HUD during tests: it draws nothing and turns the calls that end a
 * request into callbacks and bus commands. Init must run before ChangeToErrored or ChangeToDone,
 * since both call back into the stored compliment object. The state setters and transition calls
 * do nothing. The bus comes in through the injected constructor and carries the commands published
 * on errors.
 */
using Fenremex.Core.IOC;
using Fenremex.Core;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Network;
using SimpleJson;
using Fenremex.Core.Logging;

namespace Fenremex.TDD.Modules{
	public class IScreenHUDMock : IScreenHUD_UI {

        SmartLogger logger = SmartLogger.GetLogger<IScreenHUDMock> ();

        [Inject]
        public IScreenHUDMock(Bus bus) {
            this.bus = bus;
		}

        /// <summary>
        /// Set only by Init and null until then, so a done or errored call made before Init has
        /// nothing to call back into.
        /// </summary>
        private IScreenHUDCompliment compliment;
        private Bus bus;

		void IScreenHUD_UI.Init(IScreenHUDCompliment compliment) {
            logger.Debug ("--------- init. " + compliment);
			this.compliment = compliment;
		}

        void IScreenHUD_UI.SetIsFirstEnabled (bool isFirstEnabled){
            return;
        }

        void IScreenHUD_UI.SetIsSecondEnabled (bool isSecondEnabled){
            return;
        }

        void IScreenHUD_UI.SetIsInBackgroundMode (bool isInBackgroundMode){
            return;
        }

        void IScreenHUD_UI.SetIsInTransaction (bool inTransaction){
            return;
        }

        void IScreenHUD_UI.SetIsInTransition (bool inTransition){
            return;
        }

        void IScreenHUD_UI.StartTransition ()
        {
            return;
        }

        void IScreenHUD_UI.EndTransition()
        {
            return;
        }

        void IScreenHUD_UI.ChangeToProgress() {
            logger.Debug ("-------- ChangeToProgress");

        }

        void IScreenHUD_UI.ChangeToErrored(int resCode, JsonObject resObj) {
            logger.Debug ("-------- ChangeToErrored");

            ErrorResponse Response = SimpleJSON.DeserializeObject<ErrorResponse> (resObj);

            // Only a 403 whose error type matches the forbidden value publishes the close command.
            // A 403 of any other type, or a 500, goes straight to OnAbort, which runs for every
            // error.
            if (resCode == 403 && Response.error.type == "SidkForbidden") {
                bus.Publish ("cmd://the-app/sidk/closed");
            }

            compliment.OnAbort ();
        }

        void IScreenHUD_UI.ChangeToDone() {
            logger.Debug ("-------- ChangeToDone");
			compliment.OnDone ();
        }

        public void ShowError(string message = null, string first_command = null, string second_command = null) {
            logger.Debug ("--------- ShowError: {0}", message);
            // Each non-null command is published, the first before the second, while the message
            // itself is only logged.
            if (first_command != null) {
                bus.Publish (first_command);
            }
            if (second_command != null) {
                bus.Publish (second_command);
            }
        }
	}
}
