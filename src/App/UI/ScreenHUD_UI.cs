/*
 * A blocking HUD overlay with a Spine spinner and an ErrorMessagePanel, driven by the Animator's
 * "State" integer through init, progress, errored and done. It registers itself as a singleton
 * module and then starts inactive. ChangeToProgress shows it and schedules a 10-second spinner
 * analytics event, which ChangeToErrored and ChangeToDone cancel. Entering the done animation
 * notifies the compliment and hides the overlay unless the transaction or transition flags keep it
 * up. Abort and retry commands from the error panel arrive here through bus subscriptions and are
 * forwarded to the compliment.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.Loaders;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Network;
using Fenremex.Core.i18n;
using System;
using Fenremex.Core.Logging;
using Spine.Unity;


namespace Fenremex.App.UI
{
    [SingletonModule]
    public class ScreenHUD_UI : MonoBehaviourV2, IScreenHUD_UI
    {
        IScreenHUDCompliment compliment;

        public SkeletonAnimation skeletonAnimation;

        /// <summary>
        /// These flags are set only through the IScreenHUD_UI setters and are read by
        /// UnblockIfPossible when deciding whether to hide.
        /// </summary>
        bool _isInTransition;
        bool _isInTransaction;
        private bool _isInBackgroundMode;

        [Inject] Babel babel;
        [Inject] NavigationStackV2 navStack;
        [InjectComponent("errorMessagePanel")] ErrorMessagePanel errorMessagePanel;

        const int STATE_INIT = 0;
        const int STATE_PROGRESS = 1;
        const int STATE_ERRORED = 2;
        const int STATE_DONE = 3;
        const int SPINNER_METRIC_TIME = 10;

        Animator animator;
        /// <summary>
        /// Set on entering the error state so that AnimationOnEnd shows the error panel, and then
        /// cleared.
        /// </summary>
        bool animationEndPromise;

        void IScreenHUD_UI.SetIsFirstEnabled(bool isFirstEnabled){
            this.errorMessagePanel.isFirstEnabled = isFirstEnabled;
        }

        void IScreenHUD_UI.SetIsSecondEnabled(bool isSecondEnabled){
            this.errorMessagePanel.isSecondEnabled = isSecondEnabled;
        }

        void IScreenHUD_UI.SetIsInTransition(bool inTransition){
            this._isInTransition = inTransition;
        }

         void IScreenHUD_UI.SetIsInTransaction(bool inTransaction){
            this._isInTransaction = inTransaction;
        }


        void IScreenHUD_UI.SetIsInBackgroundMode(bool isInBackgroundMode){
            // The warning is only logged; the new mode is stored anyway.
            if (gameObject.activeSelf)
            {
                logger.Warning("SetBackgroundMode: we have active blocking layer. this is not expected. fix me.");
            }
            
            _isInBackgroundMode = isInBackgroundMode;
        }

        protected override void AfterAwake()
        {
            animator = GetComponent<Animator>();

            // A mock compliment is used when Init has not been called before Awake, so the
            // compliment callbacks always have a target; a later Init replaces it.
            if (compliment == null)
            {
                Init(new MockIScreenHUDCompliment(this));
            }

            graph.RegisterModule(this);
            gameObject.SetActive(false);
        }

        void Update()
        {

        }

        [Singleton]
        [Provides]
        public IScreenHUD_UI provideIScreenHUD()
        {
            return this;
        }


        public void StartTransition()
        {
            gameObject.SetActive(true); 
        }

        public void EndTransition()
        {
            UnblockIfPossible();
        }

        public void Init(IScreenHUDCompliment compliment)
        {
            this.compliment = compliment;
        }


       

        public void ChangeToProgress()
        {
			// In background mode, progress is skipped entirely: no overlay, no state change and no
			// spinner timer.
			if(_isInBackgroundMode)
			{
				return;
			}
            gameObject.SetActive(true);
            errorMessagePanel.Hide();
            animator.SetInteger("State", STATE_PROGRESS);
            // SendStatSpinnerTime is invoked by name after 10 seconds unless ChangeToErrored or
            // ChangeToDone cancels it first.
            Invoke("SendStatSpinnerTime", SPINNER_METRIC_TIME);
        }

        public void ShowError(String message, String first_command, String second_command)
        {
            logger.Debug("Show Error");
            gameObject.SetActive(true);
            errorMessagePanel.Show(message, first_command, second_command );

        }

        public void ChangeToErrored(int resCode, SimpleJson.JsonObject resObject)
        {
            if (IsInvoking("SendStatSpinnerTime"))
            {
                CancelInvoke("SendStatSpinnerTime");
            }

            string errorString = babel.GetText("ERROR_CODE");
            string _501error = babel.GetText("NETWORK_501_ERROR");
            string unexpectedErrorString = babel.GetText("NETWORK_UNEXPECTED_ERROR");

            // Example: code 503 gives "<501 text> <error code text> : 503", and code 0 gives the
            // connection-lost text.
            switch (resCode)
            {
                case 500:
                    errorMessagePanel.SetMessageText(babel.GetText("NETWORK_500_ERROR"));
                    break;
                case 502:
                case 503:
                case 504:
                    errorMessagePanel.SetMessageText(string.Format("{0} {1} : {2}", _501error , errorString, resCode.ToString()));
                    break;
                case 0:
                    errorMessagePanel.SetMessageText(babel.GetText("NETWORK_CONNECTION_LOST"));
                    break;
                default:
                    // Any other code parses the response body as an ErrorResponse. A 403 whose
                    // type is "SidkForbidden" publishes the sidk-closed command and aborts instead
                    // of showing an error.
                    ErrorResponse error = SimpleJson.SimpleJSON.DeserializeObject<ErrorResponse>(resObject);
                    if (resCode == 403 && error.error.type == "SidkForbidden")
                    {
                        bus.Publish("cmd://the-app/sidk/closed");
                        OnAbort();
                        return;
                    }
                    else
                    {
                        // These parts are joined directly; for code 404 the result is the
                        // unexpected text, then the error-code text, then "404".
                        errorMessagePanel.SetMessageText( unexpectedErrorString + errorString + resCode.ToString());
                    }
                    break;
            }

            gameObject.SetActive(true);
            // Clearing the Spine tracks stops the spinner animation before the error state.
            skeletonAnimation.state.ClearTracks();
            animationEndPromise = true;
            // When coming from progress, AnimationOnEnd runs now, which shows the panel and clears
            // the promise. Otherwise the promise stays set for a later AnimationOnEnd call.
            if (animator.GetInteger("State") == STATE_PROGRESS)
            {
                AnimationOnEnd();
            }
            animator.SetInteger("State", STATE_ERRORED);
            errorMessagePanel.Show();
        }

        public void ChangeToDone()
        {
            if (IsInvoking("SendStatSpinnerTime"))
            {
                CancelInvoke("SendStatSpinnerTime");
            }
            // The animator is null before AfterAwake has run, and then there is no state to
            // change.
            if (animator == null)
            {
                return;
            }
            logger.Debug("Changing to done");
            animator.SetInteger("State", STATE_DONE);
            errorMessagePanel.Hide();
        }

        protected void PlayJump()
        {
            skeletonAnimation.state.SetAnimation(0, "Side_Jump", false);
        }

        protected void PlaySideRun()
        {
            skeletonAnimation.state.SetAnimation(0, "Side_Runcycle", true);
        }

        /// <summary>
        /// Shows the error panel once for each ChangeToErrored, then clears the promise, so further
        /// calls do nothing.
        /// </summary>
        public void AnimationOnEnd()
        {
            if (animationEndPromise)
            {
                errorMessagePanel.Show();
            }
            animationEndPromise = false;
        }


        [Subscribe("anim://ScreenHUD/done/enter")]
        public void WhenDoneEnter()
        {
            logger.Debug("Changed to done");
            if (compliment != null)
            {
                compliment.OnDone();
            }

            
            UnblockIfPossible();
        }

        [Subscribe("cmd://screen-hud/abort")]
        public void OnAbort()
        {
            ChangeToDone();
            if (compliment != null)
            {
                compliment.OnAbort();
            }            
        }

        [Subscribe("cmd://screen-hud/retry")]
        public void OnRetry()
        {
            ChangeToProgress();
            if (compliment != null)
            {
                compliment.OnRetry();
            }
        }

        /// <summary>
        /// The overlay stays up during a transaction unless background mode is on, and always stays
        /// up during a transition. For example, with a transaction open, no background mode and no
        /// transition, it stays; with background mode also on, it hides.
        /// </summary>
        void UnblockIfPossible()
        {
			if (_isInTransaction && !_isInBackgroundMode)
			{
				return;
			}

            if(_isInTransition)
            {
                return;
            }

            gameObject.SetActive(false); 
        }

        void SendStatSpinnerTime()
        {
            logger.Debug("Spinner shown for {0} seconds", SPINNER_METRIC_TIME);
            // The event records the fixed 10 seconds and the GameObject name at the top of the
            // navigation stack.
            bus.Publish("cmd://analytics/log-event", new StatSpinnerTime(SPINNER_METRIC_TIME, navStack.Peek(0).GameObjectName).AsDictionary());
        }
    }
}
