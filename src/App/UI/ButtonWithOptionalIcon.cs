/*
 * Button model with an optional icon, and a component that shows the icon only when the model has
 * one, sets the label and publishes the model's command on click.
 */
using UnityEngine;
using UnityEngine.UI;

using Fenremex.App.UI;
using Fenremex.App.UI.Control;
using Fenremex.App.UI.Model;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.UI
{
    [System.Serializable]
    public class ButtonWithOptionalIconModel : ButtonModel{
        public Sprite icon;

        public ButtonWithOptionalIconModel() { }

        /// <summary>
        /// Sets no command, so IsValid stays false and a click publishes nothing unless the command
        /// is set afterwards.
        /// </summary>
        public ButtonWithOptionalIconModel(string _text, Sprite _icon = null){
            text = _text;
            icon = _icon;
        }
    }

    public class ButtonWithOptionalIcon : MonoBehaviourV2{
        public Image _icon;
        
        [InjectComponent("text")]
        private Text _text;

        /// <summary>
        /// Null until ApplyModel runs, so a click before that throws a null reference.
        /// </summary>
        private ButtonWithOptionalIconModel _model;

        public void ApplyModel(ButtonWithOptionalIconModel model){
           
            _model = model;
            // The icon object is shown only when a sprite is given.
            if(model.icon != null)
            {
                _icon.sprite = model.icon;
                _icon.gameObject.SetActive(true);
            }
            else
            {
                // The icon object is hidden here and shown again when a later model has an icon.
                _icon.gameObject.SetActive(false);
            }

            _text.text = model.text;
            
        }

        public void WhenClicked()
        {
            if (_model.IsValid)
            {
			     bus.Publish(_model.command, _model.source);
            }
		}

    }

}
