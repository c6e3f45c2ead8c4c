/*
 * Holds a drag-and-drop question and grades each drop. Init must run before Process: it keeps the
 * possible droppables flagged as drop targets, and their count is the number of answers expected.
 * Process builds a predicate for the dragged and dropped pair and marks the answer correct when
 * any droppable satisfies it. The result is written into both models, and the counting properties
 * read it back from the draggables.
 */
using System;
using System.Collections.Generic;
using Fenremex.Core.Logging;
using SimpleJson;
using Fenremex.App.Arcade;
using Fenremex.App.Arcade.Lite;
using System.Linq;

namespace Fenremex.App.QuestionType_DragnDrop
{
    public class DragnDropQuestionModel
    {
        public string question_type;
        public ContentModel question_text;
        public ContentModel question_image;
        public DragItemModel[] draggables;
        public DropItemModel[] possible_droppables;
        public DropItemModel[] droppables;
        public bool validate_matching_images;
        private SmartLogger logger = SmartLogger.GetLogger<DragnDropQuestionModel>();
        private int choiceCount;

        public void Init()
        {
            droppables = possible_droppables.Where(x=>x.drop_target).ToArray();
            choiceCount = droppables.Length;
        }

        public void Process(DragItemModel dragModel, DropItemModel dropModel){
            // A drop outside any target only logs the current counts and changes no state.
            if (dropModel == null)
            {
                logger.Debug("process:- answered: {0}, correct: {1},  choices: {2}", AnsweredCount, CorrectlyAnsweredCount, choiceCount);
                return;
            }

            CreatePredicate(dragModel, dropModel);

            Predicate predicate = CreatePredicate(dragModel, dropModel);
            List<DropItemModel> correctDroppables = new List<DropItemModel>();
            // Every droppable is tested, not only the drop target. In the default mode, the target
            // therefore matters only through the image-id check.
            for (int i = 0; i < droppables.Length; i++)
            {
                if (predicate(droppables[i]))
                {
                    correctDroppables.Add(droppables[i]);
                }
            }

            bool isAnsweredCorrectly = correctDroppables.Count > 0;
            dropModel.UpdateState(isAnsweredCorrectly);
            dragModel.UserAnswered(isAnsweredCorrectly, dropModel.display_order);

            logger.Debug("process:- answered: {0}, correct: {1},  choices: {2}", AnsweredCount, CorrectlyAnsweredCount, choiceCount);
        }

        public Predicate CreatePredicate(DragItemModel dragModel, DropItemModel dropModel){
            // question_type must be set, since Equals is called on it.
            if(question_type.Equals("fillintheblanks"))
            {
                return CreatePredicateFillinTheBlanks(dragModel, dropModel);
            }

            return CreatePredicateDnD(dragModel, dropModel);
        }

        public Predicate CreatePredicateDnD(DragItemModel dragModel, DropItemModel dropModel)
        {
            return (source) =>
            {
                // When image matching is on, the candidate must share the drop target's id, which
                // ties the match to that slot.
                bool hasPassedImageTest = !validate_matching_images 
                    || dropModel.model.id.Equals(source.model.id);

                return hasPassedImageTest && dragModel.Match(source);
            };
        }

        public Predicate CreatePredicateFillinTheBlanks(DragItemModel dragModel, DropItemModel dropModel)
        {
            return (source) =>
            {
                // Correct only when a droppable at the drop target's display order has exactly the
                // dragged item's text.
                return source.model.text.Equals(dragModel.model.text) && source.display_order == dropModel.display_order;
            };
        }

        public delegate bool Predicate(DropItemModel dropModel);

        public int AnsweredCount => draggables.Where(x => x.isAnswered).Count();
        public int CorrectlyAnsweredCount => draggables.Where(x => x.isCorrectlyAnswered).Count();
        /// <summary>
        /// choiceCount is the number of drop targets. For example, with 3 targets, 3 answered and 2
        /// correct, DoesAllAnswered is true but IsAnsweredCorrect is false.
        /// </summary>
        public bool DoesAllAnswered => choiceCount == AnsweredCount;
        public bool IsAnsweredCorrect => DoesAllAnswered && CorrectlyAnsweredCount == AnsweredCount;
    }
}
