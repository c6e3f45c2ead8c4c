/*
 * Maps a room's sub_state string to a localized progress line for the join screen and the
 * leaderboard screen. The two public methods differ only in the isRoomScreen flag, which affects
 * only the preparing state. Unknown states give an empty string, as does the answering state when
 * no players are left to answer.
 */
namespace Fenremex.App.LiveBattle
{
    using Fenremex.Core.i18n;
    using Fenremex.Core.IOC;
    using System;

    [Singleton]
    public class ProgressManager
    {
        /// <summary>
        /// sub_state values are compared with ordinal, case-sensitive string equality.
        /// </summary>
        private const string initial = "initial";
        private const string preparing = "preparing";
        private const string answering = "answering";
        private const string leader_board = "leader_board";
        private const string leader_board_last_question = "leader_board_last_question";
        private const string reward = "reward";

        private Babel babel;

        [Inject]
        public ProgressManager(Babel babel)
        {
            this.babel = babel;
        }

        /// <summary>
        /// Gets the progress text for the join room screen.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>System.String for room progress text</returns>
        public string ProgressTextJoinScreen(BaseRoomModel model)
        {
            return Progress(model);
        }

        /// <summary>
        /// Gets the progress text for the live battle screen.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>System.String for room progress text</returns>
        public string ProgressTextLeaderboard(BaseRoomModel model)
        {
            // Passing true is the only difference from ProgressTextJoinScreen; it selects the
            // leader-board wording in the preparing state.
            return Progress(model, true);
        }

        private string Progress(BaseRoomModel model, bool isRoomScreen = false)
        {
            if (model.sub_state == initial)
            {
                return babel.GetText("Ready to Start");
            }
            else if (model.sub_state == preparing)
            {
                if (isRoomScreen)
                {
                    return babel.GetText("Preparing room in leader board screen");
                }

                return babel.GetText("Preparing room in join screen");
            }
            else if (model.sub_state == answering)
            {
                // A count of 1 gets the singular text, zero or below gets nothing, and anything
                // else gets the plural with the count filled in; for example, 3 yields the text
                // for 3 players.
                if (model.yet_to_answer_players_count == 1)
                {
                    return babel.GetText("Waiting for 1 player to give answer");
                }
                else if (model.yet_to_answer_players_count <= 0)
                {
                    return String.Empty;
                }

                return babel.GetText("Waiting for {0} players to give answer", model.yet_to_answer_players_count);
            }
            else if (model.sub_state == leader_board)
            {
                // Adds one to current_question_index before formatting, so an index of 2 is shown
                // as 3.
                return babel.GetText("Getting ready for question {0}", model.current_question_index + 1);
            }
            else if (model.sub_state == leader_board_last_question)
            {
                return babel.GetText("And the winner of this round ....");
            }
            else if (model.sub_state == reward)
            {
                return babel.GetText("{0} wins!", model.winner_name);
            }

            return string.Empty;
        }
    }
}
