/*
 * Keeps three answer-input variants (standard, division, remainder) and enables only the one that
 * matches the model's answerType. Keypad commands from the bus go into whichever variant is
 * active. Confirm-button state is set over the bus: off when a question loads or the input is
 * cleared, on after any digit.
 */
using Fenremex.Core.IOC;


namespace Fenremex.App.Calculator
{
	
	public class AnswerController : MonoBehaviourV2
	{
		[InjectComponent("standard_input")]
		iAnswerInputController _inputController_Standard;
		[InjectComponent("division_input")]
		iAnswerInputController _inputController_Division;
		[InjectComponent("remainder_input")]
		iAnswerInputController _inputController_Remainder;

		iAnswerInputController _inputController;
		public iAnswerInputController inputController{
			get{ return _inputController; }
			set{ _inputController = value; }
		}

		/// <summary>
		/// All three are disabled first, so at most the chosen variant stays active when switching
		/// between questions.
		/// </summary>
		public void ApplyModel(AdaptiveMathCalculatorModel model){
			_inputController_Standard.Disable();
			_inputController_Division.Disable();
			_inputController_Remainder.Disable();

			if(model.answerType == AdaptiveMathCalculatorModel.CalculatorState.Remainder){
				_inputController = _inputController_Remainder;
			}else if(model.answerType == AdaptiveMathCalculatorModel.CalculatorState.Division){
				_inputController = _inputController_Division;
			}else{
				_inputController = _inputController_Standard;
			}
			_inputController.Enable(model.answer);
			// Confirm starts disabled until a digit is typed.
			bus.Publish("cmd://questiontype/calculator/set-confirm-state", false);
		}

		[ZeroQ.Subscribe("cmd://questiontype/calculator/number-button")]
		public void NumberButtonInput(string input_text)
		{
			// The digit goes into whichever field the active variant currently has selected.
			inputController.inputField.AddText(input_text);
			bus.Publish("cmd://questiontype/calculator/set-confirm-state", true);
		}

		[ZeroQ.Subscribe("cmd://questiontype/calculator/clear-input")]
		public void ClearButton(string input_text)
		{
			// Clears every field, returns the cursor to the first field and turns confirm off
			// again.
			inputController.ClearAll();
			inputController.SelectFirst();
			bus.Publish("cmd://questiontype/calculator/set-confirm-state", false);
		}

		[ZeroQ.Subscribe("cmd://questiontype/calculator/comma-button")]
		public void CommaButton()
		{
			// Rejects a second comma and a leading comma, e.g. "" stays "" and "3,5" stays "3,5";
			// a comma does not change the confirm state.
			if(inputController.inputField.text.Contains(",") || inputController.inputField.text.Length == 0) return;
			inputController.inputField.AddText(",");
		}
	}
}
