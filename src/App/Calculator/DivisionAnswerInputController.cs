/*
 * Answer input for fractions and mixed numbers, built from a whole-number field on the left and
 * numerator and denominator fields above and below. Enable picks the layout: if the expected
 * answer contains a non-breaking space, the whole-number part is shown; otherwise it is hidden and
 * the numerator is selected. GetAnswer rebuilds a string in that same format so the screen can
 * compare it exactly. Keypad input goes to the field held in inputField.
 */
using Fenremex.Core.IOC;
using Fenremex.App.UI;
using UnityEngine;


namespace Fenremex.App.Calculator
{
	
	public class DivisionAnswerInputController : MonoBehaviourV2, iAnswerInputController
	{
		[InjectComponent("inputField_left")]
		nonTypingInputField _inputField_left;
		[InjectComponent("inputField_top")]
		nonTypingInputField _inputField_top;
		[InjectComponent("inputField_bottom")]
		nonTypingInputField _inputField_bottom;

		/// <summary>
		/// Keypad input is added here; it is changed by Enable, by SelectFirst and by the
		/// select-inputfield message.
		/// </summary>
		nonTypingInputField _selectedInputfield;
		public nonTypingInputField inputField{
			get{ return _selectedInputfield; }
			set{ _selectedInputfield = value; }
		}

		public GameObject leftWhole;

		[Inject]
		SkinSetData skinData;

		protected override void AfterAwake(){
			ClearAll();
		}

		string answer;

		public void ClearAll(){
			_inputField_left.SetText (string.Empty);
			_inputField_top.SetText(string.Empty);
			_inputField_bottom.SetText(string.Empty);
		}

		public void SelectFirst(){
			bus.Publish("cmd://questiontype/calculator/select-inputfield");
			_inputField_left.Select();
			this.inputField = _inputField_left;
			// Without a non-breaking space in the expected answer there is no whole part, so
			// selection moves on to the numerator.
			if(answer.IndexOf("\u00A0") == -1){
				_inputField_top.Select();
				this.inputField = _inputField_top;
			}
		}

		public string GetAnswer(){
			string x;
			if(answer.IndexOf("\u00A0") == -1)
			x = _inputField_top.text + "/" + _inputField_bottom.text; 
			else
			x = _inputField_left.text + '\u00A0' + _inputField_top.text + "/" + _inputField_bottom.text; 
			return x;
		}

		public void ShowIncorrectAnswer(){
			var skin = skinData.NameToSkin("ux_incorrect");
			_inputField_left.SetSkin(skin);
			_inputField_top.SetSkin(skin);
			_inputField_bottom.SetSkin(skin);
		}

		public void Disable(){
			// Hides the whole input; Enable reactivates it as its last step.
			gameObject.SetActive(false);
		}

		public void Enable(string answer){
			// The whole-number part is shown first and hidden again below when the answer has no
			// whole part.
			leftWhole.SetActive(true);
			ClearAll();
			_inputField_left.Reset();
			_inputField_top.Reset();
			_inputField_bottom.Reset();
			inputField = _inputField_left;
			inputField.Select();
			// Stored so that SelectFirst and GetAnswer use the same layout rule as Enable.
			this.answer = answer;
			if(answer.IndexOf("\u00A0") == -1){
				leftWhole.SetActive(false);
				inputField = _inputField_top;
				inputField.Select();
			}
			gameObject.SetActive(true);
		}

		/// <summary>
		/// Lets a field that reports itself over the bus become the target of keypad input.
		/// </summary>
		[ZeroQ.Subscribe("cmd://questiontype/calculator/select-inputfield")]
		public void OnInputFieldSelected(nonTypingInputField inputField){
			this.inputField = inputField;
		}
	}
}
