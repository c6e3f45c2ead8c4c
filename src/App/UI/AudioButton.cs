/*
 * Round audio button that plays one clip through the bus and drives an animator "Playing" flag for
 * the clip's length. ApplyModel resets the icon and flag, stores the clip and lets the button and
 * animator work only for a clip with positive length. PlayQuestionAudio stops any clip, queues
 * play with DelayedPublish, sets the flag and starts a coroutine that clears it after clip.length
 * seconds. Four bus subscriptions route to PauseClip, which clears the flag and publishes a stop.
 */
using System.Collections;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.UI
{
    [RequireComponent(typeof(Animator))]
    public class AudioButton : MonoBehaviourV2
    {
        public GenericButton _button;
        public Animator _animator;
        public Image _image;
        public IconSprites _iconSprites;
        private string playSwitchName = "Playing";
        private AudioClip _clip;

        public void ApplyModel(AudioModel model)
        {
            // The icon and flag are reset here so a reused button does not keep showing the
            // previous clip as playing.
            _animator.SetBool(playSwitchName, false);
            _image.sprite = _iconSprites.normal;
            this._clip = model.clip;
            UpdateButtonState();
        }

        private void OnDisable()
        {
            // The parameter is set only on an initialized animator; the icon is reset either way.
            if (_animator.isInitialized)
            {
                _animator.SetBool(playSwitchName, false);
            }

            _image.sprite = _iconSprites.normal;
        }

        //Play voice tracker audio.
        public void PlayQuestionAudio()
        {
            //For unit test purpose, there're 3 audio buttons in the prefab.
            //Should only response when it's active
            if (!gameObject.activeSelf) return;
            if (!_button.interactable) return;

            // Any clip already playing is stopped first, and the new clip is only requested after
            // that through DelayedPublish.
            bus.Publish("cmd://audio-clip/stop");
            bus.DelayedPublish("cmd://audio-clip/play", _clip);

            if (!_animator.GetBool(playSwitchName))
            {
                _animator.SetBool(playSwitchName, true);
            }

            if (gameObject.activeSelf)
            {
                StopCoroutine(StopPlaying(_clip.length));
                StartCoroutine(StopPlaying(_clip.length));
            }
        }

        private void UpdateButtonState()
        {
            if (_button != null)
            {
                // Example: a null clip or one of length 0 leaves interactable false, so
                // PlayQuestionAudio returns at its interactable check. This runs only when _button
                // is assigned.
                _button.interactable = (_clip != null) && (_clip.length > 0);
                _animator.enabled = (_clip != null) && (_clip.length > 0);
            }
        }

        /// <summary>
        /// Waits the clip's length in seconds, so the flag drops when playback should be over.
        /// </summary>
        private IEnumerator StopPlaying(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            SetAnimStopParam();
        }

        private void SetAnimStopParam()
        {
            _animator.SetBool(playSwitchName, false);
        }

        [Subscribe("cmd://did-you-know/next")]
        public void OnDidYouKnowNext()
        {
            PauseClip();
        }

        [Subscribe("cmd://navigation/close")]
        public void OnNavigationClose()
        {
            PauseClip();
        }

        [Subscribe("cmd://mission-playlist/question/show-dyk")]
        public void OnQuestionAnswer()
        {
            PauseClip();
        }

        [Subscribe("cmd://mission-playlist/question/answer-and-show-dyk")]
        public void OnQuestionAnswerAndShowDYK()
        {
            PauseClip();
        }

        private void PauseClip()
        {
            // Without a clip nothing could be playing, so neither the flag nor a stop is touched.
            if (_clip == null)
            {
                return;
            }

            if (_animator != null)
            {
                SetAnimStopParam();
            }

            bus.Publish("cmd://audio-clip/stop");
        }
    }
}
