/*
 * Button with a text label that applies a ButtonModel's text and skin, keeps the skin in step with
 * the enabled state, and on click publishes the command and a sound.
 */
using UnityEngine;
using Fenremex.App.UI;
using Fenremex.Core;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;
using UnityEngine.UI;

namespace Fenremex.App.UI
{
    public class LabelButton : MonoBehaviourV2
    {
        [InjectComponent("text")] private Text label;
        public  SkinBuilder skin_builder;
        public string audioClipName;

        private ButtonModel _model = ButtonModel.Null;

        public void ApplyModel(ButtonModel model) {
            _model = model;

            label.text = model.text;
            // Unlike the other buttons there is no null check, so skin_builder must be assigned in
            // the inspector.
            skin_builder.ApplySkin(model.skin, enabled);
        }

        private void OnDisable() {
            skin_builder.ApplySkin(_model.skin, false);
        }

        private void OnEnable() {
            skin_builder.ApplySkin(_model.skin, true);
        }

        /// <summary>
        /// Changes only the label; the stored model stays, so a click still publishes the previous
        /// command.
        /// </summary>
        public void ApplyModel(string _text) {
            label.text = _text;
        }

        /// <summary>
        /// The sound is published even without a valid command; the model's clip name overrides
        /// audioClipName when set.
        /// </summary>
        public void WhenClicked(){
            if(_model.IsValid){
                bus.Publish(_model.command, _model.source);
            }
            
            bus.Publish("cmd://audio-sfx/play", 
                string.IsNullOrEmpty(_model.audioFX_clipName) ? 
                audioClipName : _model.audioFX_clipName
            );
        }
    }
}
