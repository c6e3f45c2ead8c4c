/*
 * Holds the memory question's cards, checks each picked pair, and counts the question as solved
 * once every card is correctly answered.
 */
using System;
using System.Linq;
using Fenremex.App.Arcade;
using Fenremex.App.Arcade.Builder.QuestionTypes;
using UnityEngine;

namespace Fenremex.App.QuestionType_Memory
{
    public class MemoryModel
    {
        public ContentModel question_text;
        public MemoryItemModel[] items;
        int choiceCount;

        /// <summary>
        /// Cards match by pair_id. A match marks both cards as answered correctly; a mismatch
        /// resets both.
        /// </summary>
        public bool CheckPair(MemoryItemModel card1, MemoryItemModel card2)
        {
            if (card1.pair_id == card2.pair_id)
            {
                card1.UpdateState(true);
                card2.UpdateState(true);
                return true;
            }
            else
            {
                card1.Reset();
                card2.Reset();
                return false;
            }
        }

        public int CorrectlyAnsweredCount
        {
            get { return items.Where(x => x.isCorrectlyAnswered).Count(); }
        }

        public bool IsAnsweredCorrect
        {
            get { return CorrectlyAnsweredCount == items.Length; }
        }
    }
}
