/*
 * Declares a live battle state machine that exposes the current state and named states, moves
 * between them with GoToState, and shows or hides the question, leaderboard, countdown and time-up
 * screens.
 */
namespace Fenremex.App.LiveBattle
{
    public interface IStateManager
    {
        AbstractState Current { get; }
        AbstractState Initial { get; }
        AbstractState Show { get; }
        AbstractState Answer { get; }
        AbstractState Leaderboard { get; }

        void GoToState(AbstractState state);
        void ShowQuestionScreen();
        void ShowLeaderboardScreen();
        void ShowCountdownScreen();
        void ShowTimeupScreen();
        void HideTimeupScreen();
        bool ShouldShowQuestionScreen();
    }
}
