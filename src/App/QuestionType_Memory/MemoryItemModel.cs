/*
 * Memory card state: pair_id links the two cards of a pair, and UpdateState records the outcome
 * through UserAnswered.
 */
using Fenremex.App.Arcade;
using Fenremex.App.Arcade.Builder;
using UnityEngine;

namespace Fenremex.App.QuestionType_Memory
{
    public class MemoryItemModel : ContentStateModel
    {
        public int pair_id;

        public void UpdateState(bool is_correct)
        {
            UserAnswered(is_correct);
        }
    }
}
