/*
 * Sets up the calculator keypad once, after awake. Ten digit buttons, comma and clear get text
 * labels and bus commands. The confirm button gets the submit command. The keypad also listens for
 * the confirm-state message and switches the confirm button's interactable flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using Fenremex.Core.IOC;
using Fenremex.App.Mission;
using Fenremex.App.UI;


namespace Fenremex.App.Calculator{
	public class ButtonsController : MonoBehaviourV2
	{

		[InjectComponent("btn_1")]
		ActionButton button_one;
		[InjectComponent("btn_2")]
		ActionButton button_two;
		[InjectComponent("btn_3")]
		ActionButton button_three;
		[InjectComponent("btn_4")]
		ActionButton button_four;
		[InjectComponent("btn_5")]
		ActionButton button_five;
		[InjectComponent("btn_6")]
		ActionButton button_six;
		[InjectComponent("btn_7")]
		ActionButton button_seven;
		[InjectComponent("btn_8")]
		ActionButton button_eight;
		[InjectComponent("btn_9")]
		ActionButton button_nine;
		[InjectComponent("btn_0")]
		ActionButton button_zero;
		[InjectComponent("btn_comma")]
		ActionButton button_comma;
		[InjectComponent("btn_confirm")]
		CalculatorConfirmButton button_confirm;
		[InjectComponent("btn_clear")]
		ActionButton button_clear;
		public Sprite confirm_icon;

		List<ActionButton> number_btn_list;

		/// <summary>
		/// The same "btn_confirm" child is injected a second time as a GenericButton, so its
		/// interactable flag can be set directly.
		/// </summary>
		[InjectComponent("btn_confirm")]
		GenericButton genericConfirmButton;

		[ZeroQ.Subscribe("cmd://questiontype/calculator/set-confirm-state")]
		public void SetConfirmButtonState(bool state){
			// CalculatorConfirmButton subscribes to the same message and updates its colours
			// separately.
			genericConfirmButton.interactable = state;
		}

			protected override void AfterAwake(){
				// Ordered zero to nine so that a button's index equals its digit.
				number_btn_list = new List<ActionButton>() { button_zero, button_one, button_two, button_three, button_four, button_five, button_six, button_seven, button_eight, button_nine };

		    for (int i = 0; i < number_btn_list.Count; i++)
	        {
				var button = number_btn_list[i];
				// Index i becomes both label and source, e.g. button_seven at index 7 gets text
				// "7" and source "7"; AnswerController.NumberButtonInput receives a string on this
				// command.
				button.ApplyModel(new ButtonModel(){
					source = "" + i,
					command = "cmd://questiontype/calculator/number-button",
					text = "" + i
				});
        }

		// Comma and clear set no source.
		button_comma.ApplyModel(new ButtonModel(){
			command = "cmd://questiontype/calculator/comma-button",
			text = ",",
		});

		button_clear.ApplyModel(new ButtonModel(){
			command = "cmd://questiontype/calculator/clear-input",
			text = "C",
		});

		// No text is given here; CalculatorConfirmButton.ApplyModel also puts the button into its
		// disabled look.
		button_confirm.ApplyModel(new ButtonModel(){
			command = "cmd://questiontype/calculator/submit-button",
		});
		}
	}
}
