/*
 * Runs one highlight question. ApplyModel builds the model from JSON, fills in the text, image,
 * pens and answer items, selects the first pen and queues a scroll to the pens. After that, bus
 * signals drive play: a pen click changes the selected pen, and pointer events on a correct word
 * are mirrored to every item with the same colorGroupId, so a whole bracketed phrase reacts as
 * one. On check, a correct answer ends at once. Otherwise the wrong and missed items are grouped,
 * each group's attention animations start 2.2 seconds after the previous group's, and the mission
 * context then receives the result.
 */
using UnityEngine;
using System.Collections;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.Question;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using Fenremex.App.Mission;
using Fenremex.App.UI;
using Fenremex.Core;
using Fenremex.App.Audace;
namespace Fenremex.App.QuestionType_Highlight
{
    public class HighlightQuestionManager : MonoBehaviourV2, IMissionScreen
    {
        /// <summary>
        /// Delay between starting successive groups of attention animations; with three groups they
        /// start at 0, 2.2 and 4.4 seconds.
        /// </summary>
        private const float TIME_BETWEEN_CALLTOACTIONS_GROUPS = 2.2f;

        [InjectComponent(ComponentId.QuestionContainer)]
        QuestionText questionText;
        [InjectComponent(ComponentId.ImageContainer)]
        RectTransform imageParent;
        /// <summary>
        /// Found under imageParent on the first ApplyModel and reused after that.
        /// </summary>
        QuestionImage image;
        [InjectComponent(ComponentId.AnswerContainer)]
        HighlightAnswerItemsManager answerItemsManager;
        [InjectComponent(ComponentId.PensContainer)]
        HighlightPensManager pensManager;
        /// <summary>
        /// Pen whose color is applied to clicked items; reset to the first pen on every ApplyModel.
        /// </summary>
        PenModel selectedPenModel;

        public Color incorrectColor;
        [Inject]
        HighlightQuestionModelBuilder modelBuilder;
        HighlightQuestionModel model;
        public ScrollRect scrollRect;
        public RectTransform contentPanel;
        [Inject(InstanceId.mainCanvas)]
        Canvas mainCanvas;
        public SmoothScrollerManager smoothScroller;
        MissionContext context;
        IEnumerator schedularCoroutine;
        /// <summary>
        /// Blocks a second check while the first one is animating or ending; only ApplyModel clears
        /// it.
        /// </summary>
        bool isAlreadyClicked = false;

        /// <summary>
        /// One list of not-yet-started attention coroutines per colorGroupId; a check fills it, the
        /// scheduler starts the coroutines, and StopAllCorotutinesAndClear stops and empties it.
        /// </summary>
        List<List<IEnumerator>> callToActionsCoroutinesGroups = new List<List<IEnumerator>>();

        [Inject]
        ITimelineManager timeline;

        public void ApplyModel(object bareModel, MissionContext context)
        {
            isAlreadyClicked = false;
            // Stops and drops coroutines from a previous question; without this, reusing the
            // manager would append new groups to the old ones.
            StopAllCorotutinesAndClear();

            model = modelBuilder.Build((SimpleJson.JsonObject)bareModel);
            this.context = context;
            // Init must follow the build so the model has counted its correct items before any
            // answer is checked.
            model.Init();
            questionText.ApplyModel(model.question_text);
            if (image == null)
            {
                image = imageParent.GetComponentInChildren<QuestionImage>();
            }
            image.ApplyModel(model.question_image.image_url_sprite, scrollRect);
            pensManager.ApplyModel(model.pens, model.answers);
            answerItemsManager.ApplyModel(model.answers);

            // Selection starts on the first pen, and UpdatePenState marks only that pen as
            // selected.
            selectedPenModel = pensManager.pens[0].model;
            UpdatePenState(selectedPenModel);

            smoothScroller.InitVars(scrollRect, contentPanel, mainCanvas);
            smoothScroller.speedScroll = 2.5f;
            // The scroll to the pen area is queued on the timeline with the value 30 rather than
            // done here.
            timeline.Add(() => {
                smoothScroller.SetNewTargetRectTransform(pensManager.GetComponent<RectTransform>());
            }, 30);
        }

        #region callbacksGridItemManager
        [Subscribe(HighlightQuestionSignals.cmd_Answer_OnPointerDown)]
        public void OnAnswerPartPointerDown(HighlightAnswerItem item)
        {
            // Filler words and separators each get their own group id, so only correct words fan
            // out to groupmates.
            if (!item.model.is_correct)
            {
                return;
            }
            List<HighlightAnswerItem> answers = GetAnswersOfGroupId(item.model.colorGroupId);
            // The item itself is removed because it already received the real pointer down; only
            // its groupmates get the simulated one.
            answers.Remove(item);
            answers.ForEach((ans) =>
            {
                // Controlled mode is switched on here and switched off again in the click handler,
                // covering the span from down to click.
                ans.genericButton.IsControlledClickMode = true;
                ans.genericButton.OnPointerDownCustom(false);
            });

        }

        [Subscribe(HighlightQuestionSignals.cmd_Answer_OnPointerUp)]
        public void OnAnswerPartPointerUp(HighlightAnswerItem item)
        {
            if (!item.model.is_correct)
            {
                return;
            }
            List<HighlightAnswerItem> answers = GetAnswersOfGroupId(item.model.colorGroupId);
            answers.Remove(item);

            answers.ForEach((ans) =>
            {
                ans.genericButton.OnPointerUpCustom(false);
            });
        }

        [Subscribe(HighlightQuestionSignals.cmd_Answer_OnPointerClick)]
        public void OnAnswerPartClicked(HighlightAnswerItem item)
        {
            // For a correct word, every item in its group, the clicked one included, gets the
            // click and the selected pen, so a phrase is highlighted or cleared as a unit.
            if (item.model.is_correct)
            {
                List<HighlightAnswerItem> answers = GetAnswersOfGroupId(item.model.colorGroupId);

                answers.ForEach((ans) =>
                {
                    ans.genericButton.OnPointerClickCustom(false);
                    OnAnswerPartClickedItemInGroup(ans);
                    ans.genericButton.IsControlledClickMode = false;
                });
            }
            else
            {
                // A wrong word stands alone and changes only itself.
                OnAnswerPartClickedItemInGroup(item);

            }
        }

        /// <summary>
        /// Linear scan over all answer items; it returns a new list, so callers may remove items
        /// from it.
        /// </summary>
        public List<HighlightAnswerItem> GetAnswersOfGroupId(int groupId)
        {
            return answerItemsManager.answers.FindAll((ans) => ans.model.colorGroupId == groupId);
        }

        void OnAnswerPartClickedItemInGroup(HighlightAnswerItem item)
        {
            // The model decides from the pen name whether the item now counts as answered; an
            // answered item takes the pen color, any other item is cleared.
            item.model.UserHighlighted(selectedPenModel.color_name);
            if (item.model.isAnswered)
            {
                item.ChangeColor(selectedPenModel.color);
            }
            else
            {
                item.ChangeColor(Color.clear);
            }
        }

        #endregion
        #region callbacksHighlightPens

        [Subscribe(HighlightQuestionSignals.cmd_color_swatch_clicked)]
        public void OnHighlightPenClicked(PenModel model)
        {
            // Visuals are updated before the selection; both compare by reference to the clicked
            // PenModel.
            UpdatePenState(model);
            selectedPenModel = model;
        }

        #endregion
        #region check feature

        [Subscribe(HighlightQuestionSignals.cmd_question_check)]
        public void OnValidateQuestionClicked()
        {
            if (isAlreadyClicked)
            {
                return;
            }
            else
            {
                isAlreadyClicked = true;
            }
            // A correct answer ends immediately, with no animation.
            if (model.IsAnsweredCorrect)
            {
                OnValidateQuestionEnd();
            }
            else
            {
                // Items to point out: those highlighted wrongly, and correct ones left
                // unhighlighted.
                List<HighlightAnswerItem> wrongAndNotAnswered = answerItemsManager.answers
                    .Where(x => x.model.isIncorrectlyAnswered || (x.model.is_correct && (!x.model.isAnswered))).ToList();

                List<List<HighlightAnswerItem>> callApplicableAnswers = GroupifyWords(wrongAndNotAnswered);
                foreach (List<HighlightAnswerItem> group in callApplicableAnswers)
                {
                    List<IEnumerator> groupCoroutines = new List<IEnumerator>();
                    foreach (HighlightAnswerItem answer in group)
                    {
                        HighlightAnswerItem localAnswer = answer;
                        // A correct item flashes in the color of the pen named by its bracket tag;
                        // a wrong item uses incorrectColor.
                        Color highlightColor = localAnswer.model.is_correct ? model.pens
                            .Where(x => x.color_name == localAnswer.model.color).FirstOrDefault().color : incorrectColor;
                        // CallAttention only creates the coroutine; the scheduler starts it later.
                        groupCoroutines.Add(localAnswer.CallAttention(highlightColor));
                    }
                    callToActionsCoroutinesGroups.Add(groupCoroutines);
                }
                // If nothing was collected, the scheduler has no groups and ends the question
                // right away.
                schedularCoroutine = FireCallToActionCoroutinesAndEnd();
                StartCoroutine(schedularCoroutine);
            }
        }

        /// <summary>
        /// Splits items by colorGroupId, keeping the order in which each id first appears; for ids
        /// 3, 3, 7, 3 it returns the three items with id 3, then the item with id 7.
        /// </summary>
        List<List<HighlightAnswerItem>> GroupifyWords(List<HighlightAnswerItem> words)
        {
            List<List<HighlightAnswerItem>> result = new List<List<HighlightAnswerItem>>();
            while (words.Count > 0)
            {
                int groupId = words[0].model.colorGroupId;
                List<HighlightAnswerItem> wordGroup = words.FindAll(w => w.model.colorGroupId == groupId).ToList();
                result.Add(wordGroup);
                words = words.Except(wordGroup).ToList();
            }
            return result;
        }

        IEnumerator FireCallToActionCoroutinesAndEnd()
        {
            for (int i = 0; i < callToActionsCoroutinesGroups.Count; i++)
            {
                List<IEnumerator> coroutinesGroup = callToActionsCoroutinesGroups[i];
                coroutinesGroup.ForEach((IEnumerator c) => { StartCoroutine(c); });
                // There is no wait after the last group, so the question ends as soon as the last
                // group's animations start.
                if (i != callToActionsCoroutinesGroups.Count - 1)
                {
                    yield return new WaitForSeconds(TIME_BETWEEN_CALLTOACTIONS_GROUPS);
                }
            }
            OnValidateQuestionEnd();
        }

        void StopAllCorotutinesAndClear()
        {
            if (schedularCoroutine != null)
                StopCoroutine(schedularCoroutine);
            schedularCoroutine = null;

            callToActionsCoroutinesGroups.ForEach((List<IEnumerator> coroutinesGroup) =>
            {
                coroutinesGroup.ForEach((IEnumerator c) => { StopCoroutine(c); });
            });
            callToActionsCoroutinesGroups.Clear();
        }

        void OnValidateQuestionEnd()
        {
            // Reports the final correctness to the mission context.
            context.AnswerAndNext(model.IsAnsweredCorrect);
        }

        #endregion

        /// <summary>
        /// Marks as selected only the pen whose model is this exact instance.
        /// </summary>
        void UpdatePenState(PenModel model)
        {
            foreach (HighlightPen pen in pensManager.pens)
            {
                if (pen.model == model)
                    pen.SetSelected(true);
                else
                    pen.SetSelected(false);
            }
        }
    }
}
