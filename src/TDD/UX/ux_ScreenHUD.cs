/*
 * Drives ScreenHUD against a hudScreen UI component. AfterAwake wires the two together, and the
 * public methods begin and end transactions and transitions, show errors, set background mode and
 * toggle the stop button.
 */
using UnityEngine;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.Loaders;
using Fenremex.Core.Network;


namespace Fenremex.TDD.UX
{
    public class ux_ScreenHUD : MonoBehaviourV2
    {
        [InjectComponent("hudScreen")] IScreenHUD_UI hudScreen;
        [Inject] Lazy<ScreenHUD> lazyHud;
        ScreenHUD hud;
        protected override void AfterAwake()
        {
            this.hud = this.lazyHud.Get();
            this.hud.InitUI(this.hudScreen);
        }

        /// <summary>
        /// Transaction 1 opens and closes alone. Then transition 2 and transaction 3 overlap, with
        /// the transition ending first.
        /// </summary>
        public void Timeline1()
        {
            hud.BeginTransaction("1");
            hud.EndTransaction("1");

            hud.BeginTransition("2");
            hud.BeginTransaction("3");
            hud.EndTransition("2");
            hud.EndTransaction("3");
        }

        public void Timeline2()
        {
        }

        public void Timeline3()
        {
        }

        public void OnBeginTransaction()
        {
            this.hud.BeginTransaction(string.Empty);
        }

        public void OnEndTransaction()
        {
            this.hud.EndTransaction();
        }

        public void OnShowError()
        {
            // Null arguments keep the panel's current message and commands.
            this.hudScreen.ShowError(null, null, null);
        }

        public void OnChangeToErrored()
        {
            // Code 500 uses a fixed localized text, so the null response object is never parsed.
            this.hudScreen.ChangeToErrored(500, null);
        }


        public void OnStartTransition()
        {
            this.hud.BeginTransition(string.Empty);
        }

        public void OnEndTransition()
        {
            this.hud.EndTransition(string.Empty);
        }

        public void SetIsInBackgroundMode(bool value)
        {
            this.hud.isInBackgroundMode = value;
        }

        public void SetIsInStopEnabled(bool value)
        {
            this.hud.SetIsFirstEnabled(value);
        }
    }
}
