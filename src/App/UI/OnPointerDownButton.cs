/*
 * Publishes the model's command and a sound when the pointer goes down, not on release.
 */
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Fenremex.App.UI
{
    public class OnPointerDownButton : MonoBehaviourV2, IPointerDownHandler {

        private ButtonModel _model = ButtonModel.Null;
        /// <summary>
        /// Plays the forward sound unless the model or inspector names another clip.
        /// </summary>
        public string audioClipName = ButtonModel.FORWARD_AUDIO;


        /// <summary>
        /// Before ApplyModel the shared null model has no command, so a press only plays the sound.
        /// </summary>
        void IPointerDownHandler.OnPointerDown(PointerEventData eventData) {
            if(_model.IsValid){
                bus.Publish(_model.command, _model.source);
            }
            
            bus.Publish("cmd://audio-sfx/play", 
                string.IsNullOrEmpty(_model.audioFX_clipName) ? 
                audioClipName : _model.audioFX_clipName
            );
        }

        public void ApplyModel(ButtonModel model){
            _model = model;
        }
    }
}
