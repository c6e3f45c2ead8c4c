/*
 * The calculator's submit key. It listens for set-confirm-state and switches between a disabled
 * look and the default look, recolouring background and icon from the SkinModel and setting
 * interactable. A click publishes the stored command with its source.
 */
using Fenremex.App.Mission;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Fenremex.Core.IOC;


namespace Fenremex.App.UI{
	public class CalculatorConfirmButton : MonoBehaviourV2{
		public SkinModel skin;

		ButtonModel _model  = ButtonModel.Null;
		public Image background;
		public Image icon;
		public GenericButton button;

		public void ApplyModel(ButtonModel model){
			_model = model;
			// Every new model starts the button disabled until a digit enables it.
			DisableConfirmButton();
		}
		[ZeroQ.Subscribe("cmd://questiontype/calculator/set-confirm-state")]
		public void OnStateChange(bool state){
			if(state)
			SetDefaultSkin();
			else
			DisableConfirmButton();
		}

		void DisableConfirmButton(){
			button.interactable = false;
			background.color = skin.button_disabled;
			icon.color = skin.button_disabled_text;
		}

		/// <summary>
		/// Changes colours only; interactable is left as it is.
		/// </summary>
		public void SetDownSkin(){
			background.color = skin.button_down;
			icon.color = skin.button_down_text;
		}

		public void SetDefaultSkin(){
			button.interactable = true;
			background.color = skin.button;
			icon.color = skin.button_text;
		}

		public void WhenClicked()
		{
			// For the calculator this is the submit-button command with no source set.
			bus.Publish(_model.command, _model.source);
		}
	}
}
