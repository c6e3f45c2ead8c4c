/*
 * ButtonModel carries what a button publishes and how it looks, and ActionButtonIcon applies it.
 * ApplyModel stores the model, sets the sprite when one is given and applies the skin for the
 * current enabled state. OnEnable and OnDisable reapply that skin when the state changes. A click
 * publishes the model's command, if set, and then a sound.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.UI.Model;
using Fenremex.Core.UI.Control;

namespace Fenremex.App.UI
{
    [System.Serializable]
    public class ButtonModel {
        public const string FORWARD_AUDIO  = "sfx://button/forward";
        public const string BACKWARD_AUDIO = "sfx://button/backward";
        
        /// <summary>
        /// Shared default so buttons hold a non-null model before ApplyModel; every button that
        /// starts from it uses this same instance.
        /// </summary>
        public static ButtonModel Null     = new ButtonModel();
        
        public string       command;
        public string       text;
        public object       source;
        public SkinModel    skin;
        public string       audioFX_clipName;
        public Sprite       image;
        
        /// <summary>
        /// A model without a command is treated as having no action.
        /// </summary>
        public bool IsValid { get { return !string.IsNullOrEmpty(command); } }
    }
    
    public class ActionButtonIcon : MonoBehaviourV2{
        public SkinBuilder      skin_builder;
        public string           audioClipName;
        
        public Image            image;
        
        private ButtonModel     _model = ButtonModel.Null;

        public void ApplyModel(ButtonModel model) {
            _model = model;
            
            if(model.image != null){
                image.sprite = model.image;
            }
            
            if(skin_builder != null){
                // Passes the component's own enabled flag, so a disabled button receives the
                // disabled skin right away.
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
        /// The sound is published even when the model has no command; the model's clip name
        /// overrides audioClipName when set.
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
