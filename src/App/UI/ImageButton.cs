/*
 * Image button that stores a ButtonModel, keeps the skin in step with the enabled state, and on
 * click publishes the model's command and a sound.
 */
using UnityEngine;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.UI
{
    public class ImageButton : MonoBehaviourV2
    {
		public SkinBuilder skin_builder;
        public string audioClipName;

        private ButtonModel _model = ButtonModel.Null;

        public void ApplyModel(ButtonModel model) {
            _model = model;

			if(skin_builder != null){
				// The skin builder is optional; without it only the command and sound work.
				skin_builder.ApplySkin(model.skin, enabled);
			}
        }

		private void OnDisable() {
			if(skin_builder != null){
				skin_builder.ApplySkin(_model.skin, false);
			}
		}

		private void OnEnable() {
			if(skin_builder != null){
				skin_builder.ApplySkin(_model.skin, true);
			}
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
