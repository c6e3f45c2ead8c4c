/*
 * An error panel with a message and two ActionButtons, "abort" and "retry". Their commands default
 * to the screen-hud abort and retry bus commands, and their labels come from localized HUD keys.
 * Each enable resets the buttons to those defaults and reapplies the stored visibility flags. Show
 * and Hide drive the Animator's "State" integer.
 */
using UnityEngine;
using System;
using Fenremex.Core.Logging;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;



namespace Fenremex.App.UI
{
	public class ErrorMessagePanel : MonoBehaviourV2
	{
		[InjectComponent("abort")] private ActionButton _firstButton;
		[InjectComponent("retry")] private ActionButton _secondButton;

		[Inject] Babel babel;

		/// <summary>
		/// The first button starts hidden (false) and the second starts shown (true). The setters
		/// toggle each button's parent object immediately, and ResetToDefaults reapplies the flags
		/// on every enable.
		/// </summary>
		bool _isFirstEnabled;
        public bool isFirstEnabled { 
			get{return this._isFirstEnabled;}
			set { this._firstButton.transform.parent.gameObject.SetActive(value);  this._isFirstEnabled = value;}
		}
		bool _isSecondEnabled = true;
		public  bool isSecondEnabled { 
			get{return this._isSecondEnabled;} 
			set { this._secondButton.transform.parent.gameObject.SetActive(value); this._isSecondEnabled = value;} 
		}

		public GameObject retryHolder;
		public Text messageText;
		public HorizontalLayoutGroup buttonPanel;

		private Animator animator;

		/// <summary>
		/// These are the values written to the Animator's "State" parameter: 0 is hidden and 1 is
		/// shown.
		/// </summary>
		const int STATE_INIT = 0;
		const int STATE_SHOW = 1;

		string default_first_command = "cmd://screen-hud/abort";
		string default_second_command = "cmd://screen-hud/retry";

		protected override void AfterAwake()
		{
			animator = GetComponent<Animator>();
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			ResetToDefaults();
		}

		public void ResetToDefaults()
		{
			_firstButton.ApplyModel(new ButtonModel {command = default_first_command, text = babel.GetText("HUD_STOP")});
			_secondButton.ApplyModel(new ButtonModel { command = default_second_command, text = babel.GetText("HUD_RETRY") });
			_firstButton.transform.parent.gameObject.SetActive(isFirstEnabled);
			_secondButton.transform.parent.gameObject.SetActive(isSecondEnabled);
		}

		/// <summary>
		/// A null or empty argument keeps the current message or command. The labels are always
		/// reset to HUD_STOP and HUD_RETRY. Button visibility is not changed here.
		/// </summary>
		public void Show (string message = null, string first_command= null, string second_command = null )
		{
			if(!String.IsNullOrEmpty(message))
			{
				SetMessageText(message);
			}

			if(!String.IsNullOrEmpty(first_command))
			{
				_firstButton.ApplyModel(new ButtonModel { command = first_command, text = babel.GetText("HUD_STOP") });
			}

			if(!String.IsNullOrEmpty(second_command))
			{
				_secondButton.ApplyModel(new ButtonModel { command = second_command, text = babel.GetText("HUD_RETRY")  });				
			}

			SetAnimationState(STATE_SHOW);
		}

		public void Hide()
		{
			SetAnimationState(STATE_INIT);
		}
		void SetAnimationState(int state)
		{
			this.animator.SetInteger("State", state);
		}

		public void SetMessageText(string msg)
		{
			this.messageText.text = msg;
		}
	}
}
