/*
 * Eases Time.timeScale, and the pitch of the audio sources supplied by a ThreeWayQSfxManager,
 * toward target values at 2.5 units per real second. The setters only record a target and raise a
 * flag; Update does the stepping each frame. At level end the stepping stops, and it starts again
 * when a new sfx manager is supplied over the bus.
 */
using Fenremex.Core.IOC;

using UnityEngine;


namespace Fenremex.App.ThreeWayQ
{
    public class TimeAndAudioScaler : MonoBehaviourV2
    {
        /// <summary>
        /// A rate per unscaled second: going from a timeScale of 1 to 0.2 takes 0.8 / 2.5 = 0.32
        /// real seconds.
        /// </summary>
        private const float SPEED = 2.5f;

        private float targetTs;
        private float targetAudio;
        private bool isTimeScaling;
        private bool isAudioPitchScaling;
        private ThreeWayQSfxManager manager;
        private bool canUpdate = true;

        protected override void AfterAwake()
        {
            // The flags stay set after the target is reached; MoveTowards then just holds the
            // value.
            isTimeScaling = isAudioPitchScaling = false;
        }

        [ZeroQ.Subscribe("cmd://3wayq/SfxManager/Setter")]
        public void SfxManagerSetter(ThreeWayQSfxManager manager)
        {
            // A new manager also turns updates back on after a level end.
            canUpdate = true;
            this.manager = manager;
        }

        public void SetTimeScaleWithSmoothing(float target)
        {
            isTimeScaling = true;
            targetTs = target;
        }
        public void SetAudioScaleWithSmoothing(float target)
        {
            isAudioPitchScaling = true;
            targetAudio = target;
        }
        public void SetTimeAndAudioScaleWithSmoothing(float targetTs, float targetAudio)
        {
            SetTimeScaleWithSmoothing(targetTs);
            SetAudioScaleWithSmoothing(targetAudio);
        }


        #region ZeroQ Related
        [ZeroQ.Subscribe("cmd://3wayq/levelEndDetected")]
        public void WhenGameFinished()
        {
            // Freezes time scale and pitch at whatever values they have reached.
            canUpdate = false;
        }

        #endregion

        public void Update()
        {
            if (!canUpdate) return;
            if (isTimeScaling) SetTimeScaling();
            if (isAudioPitchScaling) SetAudioPitchScaling();
        }

        private void SetTimeScaling()
        {
            // Uses unscaledDeltaTime because scaled delta shrinks with the timeScale being
            // changed; at timeScale 0 it would be 0 and nothing would move.
            Time.timeScale = Mathf.MoveTowards(Time.timeScale, targetTs, SPEED * Time.unscaledDeltaTime);
        }

        private void SetAudioPitchScaling()
        {
            // Pitch is left alone until a manager has arrived over the bus.
            if (manager == null) return;
            var sources = manager.GetAudioSources();
            sources.ForEach(a => a.pitch = Mathf.MoveTowards(a.pitch, targetAudio, SPEED * Time.unscaledDeltaTime));
        }
    }
}
