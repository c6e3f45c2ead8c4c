/*
 * Holds the parsed highlight question and derives completion and correctness from its answer
 * items.
 */
using System;
using System.Linq;
using Fenremex.App.Arcade;
namespace Fenremex.App.QuestionType_Highlight
{
    public class HighlightQuestionModel
    {
        public string question_type;
        public ContentModel question_text;
        public ContentModel question_image;
        public PenModel[] pens;
        public HighlightAnswerModel[] answers;
        int choiceCount;

        /// <summary>
        /// Counts correct items once; it must run after answers is set and before DoesAllAnswered
        /// is read.
        /// </summary>
        public void Init()
        {
            choiceCount = answers.Where(x => x.is_correct).Count();
        }

        public int AnsweredCount
        {
            get { return answers.Where(x => x.isAnswered).Count(); }
        }

        public int CorrectlyAnsweredCount
        {
            get { return answers.Where(x => x.isCorrectlyAnswered).Count(); }
        }

        public bool DoesAllAnswered
        {
            get { return choiceCount == AnsweredCount; }
        }

        /// <summary>
        /// True only when the number of answered items equals the number of correct ones and every
        /// answered item is correctly answered.
        /// </summary>
        public bool IsAnsweredCorrect
        {
            get { return DoesAllAnswered && CorrectlyAnsweredCount == AnsweredCount; }
        }
    }
}
