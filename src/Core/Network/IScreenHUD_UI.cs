using SimpleJson;

namespace Fenremex.Core.Network
{
	/// <summary>
	/// The blocking overlay that ScreenHUD drives: spinner while work runs, error panel on failure.
	/// </summary>
	public interface IScreenHUD_UI
	{
		void Init(IScreenHUDCompliment compliment);
		void SetIsFirstEnabled(bool isFirstEnabled);
		void SetIsSecondEnabled(bool isSecondEnabled);
		void SetIsInBackgroundMode(bool isInBackgroundMode);
		void SetIsInTransaction(bool inTransaction);
		void SetIsInTransition(bool inTransition);
		void StartTransition();
		void EndTransition();
		void ChangeToProgress();
		void ChangeToErrored(int resCode, JsonObject resObj);
		void ChangeToDone();
		void ShowError(string message, string first_command, string second_command);
	}
}
