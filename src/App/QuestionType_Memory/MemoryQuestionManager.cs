/*
 * Runs a memory-pairs question. The question JSON is built into a MemoryModel and one MemoryItem
 * card is created per item. All cards are shown face up, flipped back after a timeline delay, and
 * clicks stay blocked until every card has hidden. Card animations report back through bus
 * signals, and the handlers below advance the shared state in card1, card2 and cardsShown. A
 * matching pair flies to the center, plays the winner animation and moves to the collected grid; a
 * wrong pair animates as wrong and hides again. Once the model reports it is answered correctly,
 * the mission context is told to advance.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.ZeroQ;
using Fenremex.App.QuestionType_Choice;
using Fenremex.App.Mission;
using System;

namespace Fenremex.App.QuestionType_Memory
{
    /// <summary>
    /// The mission flow hands this screen raw question JSON through the IMissionScreen ApplyModel
    /// overload, which resets state before building the cards.
    /// </summary>
    public class MemoryQuestionManager : MonoBehaviourV2, IMissionScreen
    {
        [InjectComponent("CardListBuilder")]
        private ListBuilder cardListBuilder;
        [InjectComponent("Question")]
        private QuestionMemoryText questionText;
        [Inject]
        private MemoryModelBuilder memoryModelBuilder;
        [Inject]
        private ITimelineManager timeline;

        /// <summary>
        /// Set by the private ApplyModel; CheckPair, the item count and IsAnsweredCorrect are all
        /// read from it later.
        /// </summary>
        private MemoryModel model;

        private MissionContext context;

        /// <summary>
        /// The pair being turned: card1 fills on the first click, card2 on the second. Both are
        /// cleared after a matched pair's win animation ends, or after both cards of a wrong pair
        /// finish hiding.
        /// </summary>
        private MemoryItem card1;
        private MemoryItem card2;
        public Animator correctPairAnimator;

        /// <summary>
        /// Landing spots for the two matched cards; each card's flight is sized from its own
        /// position to one of these.
        /// </summary>
        public RectTransform correctPairCardLeft;
        public RectTransform correctPairCardRight;

        /// <summary>
        /// Each guide has four child slots, indexes 0 to 3, each with an Animator holding a "Fly"
        /// state; one slot per quadrant the card can start from.
        /// </summary>
        public RectTransform animationGuideLeft;
        public RectTransform animationGuideRight;
        public GameObject WinnerParentHolder;


        /// <summary>
        /// While raycastTarget is true this image catches every click, so cards underneath cannot
        /// be flipped.
        /// </summary>
        public Image clicksBlocker;

        /// <summary>
        /// Tells OnShowCollectedCards which scroller to show on its next call; it flips on every
        /// call.
        /// </summary>
        private bool showCollected;
        public GameObject showCollectedScroller;
        public GameObject gameScroller;

        public Transform collectedGrid;

        public GridLayoutGroup cardsGrid;

        private List<MemoryItem> memoryItems = new List<MemoryItem>();

        private ILayoutTweaker fontTweaker;

        /// <summary>
        /// Reused across phases: it counts the two show-ended events of a pair, is reset to 0, then
        /// counts the two fly-to-center ends. For a wrong pair it counts back down as the cards
        /// hide.
        /// </summary>
        private int cardsShown;

        /// <summary>
        /// Counts hide-ended events from the initial reveal; clicking is enabled only when it
        /// reaches the number of items.
        /// </summary>
        private int cardsShownFirstTime;

        [Inject("mainCanvas")]
        private Canvas mainCanvas;
        private RectTransform mainCanvasRect;


        [Inject("mainCamera")]
        private Camera mainCamera;

        protected override void AfterAwake()
        {
            this.mainCanvasRect = mainCanvas.GetComponent<RectTransform>();

            this.fontTweaker = this.GetComponent<ILayoutTweaker>();
        }

        /// <summary>
        /// Resets per-question state in this order so a reused screen starts clean before any card
        /// is built.
        /// </summary>
        public void ApplyModel(object model, MissionContext context)
        {
            cardsShown = 0;

            cardsShownFirstTime = 0;

            this.showCollected = false;

            this.memoryItems.Clear();

            // showCollected was just set to false, so this call shows the game scroller and flips
            // the flag to true; the next show-collected command then switches to the collected
            // view.
            this.OnShowCollectedCards();

            // The model must be a SimpleJson.JsonObject, otherwise the cast throws
            // InvalidCastException.
            ApplyModel(memoryModelBuilder.Build((SimpleJson.JsonObject)model), context);

            // Runs after the build so memoryItems.Count is the final card count.
            SetCardsWidth(memoryItems.Count);
        }

        private void SetCardsWidth(int cardsCount)
        {
            // Fewer than 8 cards use 2 columns, otherwise 3. For example, on a 1080 wide canvas
            // with 20 spacing, 6 cards give (1080 - 20 * 3) / 2 = 510, capped to 500; 12 cards
            // give (1080 - 20 * 4) / 3 ≈ 333.3.
            var actualWidth = cardsCount < 8 ? 2 : 3;
            float w = (this.mainCanvasRect.sizeDelta.x - (cardsGrid.spacing.x * (actualWidth + 1))) / actualWidth;
            w = Mathf.Min(500, w);
            // Cells stay square, with their width also used as their height.
            cardsGrid.constraintCount = actualWidth;
            cardsGrid.cellSize = new Vector2(w, w);
        }

        private void ApplyModel(MemoryModel model, MissionContext context)
        {
            this.model = model;
            this.context = context;

            questionText.ApplyModel(model.question_text);
            // Clears the previous question's cards; each card is then resolved by index from the
            // list builder.
            cardListBuilder.RemoveAll();

            for (int i = 0; i < model.items.Length; i++)
            {
                var card = cardListBuilder.Resolve<MemoryItem>(i);
                card.ApplyModel(model.items[i]);
                // Marks the card as part of the opening reveal, so its show and hide end signals
                // go to the reveal counters and not to pair checking.
                card.isShowingFirstTime = true;
                card.ShowCard();
                this.memoryItems.Add(card);
            }


            // Stays blocked until OnHideCardEnded has counted every card hidden after the reveal.
            DisableClicking();

            // The card buttons are passed as IChoiceAnswerDelegate so the font tweaker can fit
            // their layout together.
            this.fontTweaker.TweakLayout(this.memoryItems.Select<MemoryItem, IChoiceAnswerDelegate>(x => x.imageAnswerButton).ToList());


            // After 20 timeline units every card is turned face down again.
            timeline.Add(FlipAgainFirstTime, 20);
        }

        private void FlipAgainFirstTime()
        {
            StartChime();
            for (int i = 0; i < model.items.Length; i++)
            {
                var card = cardListBuilder.Resolve<MemoryItem>(i);
                card.HideCard();
            }
        }

        [Subscribe(MemoryQuestionSignals.cmd_Show_Collected_Cards)]
        public void OnShowCollectedCards()
        {
            // Chooses the scroller from the current flag, then flips it. Starting from true it
            // shows the collected view; starting from false it shows the game.
            if (showCollected)
            {
                gameScroller.SetActive(false);
                showCollectedScroller.SetActive(true);
            }
            else
            {
                showCollectedScroller.SetActive(false);
                gameScroller.SetActive(true);
            }
            showCollected = !showCollected;
        }

        [Subscribe(MemoryQuestionSignals.cmd_Card_Potential_Flip)]
        public void OnCardPotentialFlip(MemoryItem item)
        {
            // Only cards still in the empty state can be turned; selected or matched cards are
            // ignored.
            if (item.model.state != Arcade.AnsweredState.empty)
            {
                return;
            }
            
            // A click that arrives while both card1 and card2 are set does nothing.
            if (card1 == null)
            {
                card1 = item;
                FirstFlip(card1.model);
                card1.ShowCard();
                card1.model.UserSelected();

            }
            else if (card2 == null)
            {
                card2 = item;
                SecondFlip(card2.model);
                card2.ShowCard();
                card2.model.UserSelected();
                // Blocks further clicks until the pair is resolved, by the win-animation end or by
                // both cards hiding.
                DisableClicking();
            }
        }

        private void DisableClicking()
        {
            clicksBlocker.raycastTarget = true;
        }

        private void EnableClicking()
        {
            clicksBlocker.raycastTarget = false;
        }

        [Subscribe(MemoryQuestionSignals.cmd_Show_Card_Ended)]
        public void OnShowCardEnded(MemoryItem item)
        {
            // Reveal-phase show events are not part of a pair.
            if (item.isShowingFirstTime)
            {
                return;
            }

            cardsShown++;
            // The pair is checked only when both selected cards have finished showing, whichever
            // finishes first.
            if (cardsShown == 2)
            {
                if (model.CheckPair(card1.model, card2.model))
                {
                    card1.AnimateRight();
                    card2.AnimateRight();
                    FlyToCenter();
                }
                else
                {
                    // Mismatch; cardsShown stays at 2 and is counted back down as each card hides.
                    Lose();
                }
            }
        }

        private void FlyToCenter()
        {

            // Reset so OnFlyToCenterEnd can count the two flight ends from zero.
            cardsShown = 0;
            prepareCardTransformAndFly(correctPairCardLeft, card1, animationGuideLeft);
            prepareCardTransformAndFly(correctPairCardRight, card2, animationGuideRight);
        }


        public void prepareCardTransformAndFly(RectTransform destination, MemoryItem card, RectTransform animationGuide)
        {
            // Compares world positions to find which side of the destination the card starts on;
            // equal coordinates count as left or below.
            var cardLeftBottom = card.transform.position.x <= destination.transform.position.x;
            var cardDown = card.transform.position.y <= destination.transform.position.y;

            // The guide pivot goes to the corner facing the card's start: left and below gives
            // (1,1), left and above (1,0), right and below (0,1), right and above (0,0).
            if (cardLeftBottom)
            {
                if (cardDown)
                {
                    animationGuide.pivot = new Vector2(1f, 1f);
                }
            }
            if (cardLeftBottom && !cardDown)
            {
                animationGuide.pivot = new Vector2(1f, 0f);
            }
            if (!cardLeftBottom)
            {
                if (cardDown)
                {
                    animationGuide.pivot = new Vector2(0f, 1f);
                }
            }
            if (!cardLeftBottom && !cardDown)
            {
                animationGuide.pivot = new Vector2(0f, 0f);
            }

            // Puts the guide back at its anchor so its size can be measured from there.
            animationGuide.localPosition = new Vector3(0, 0, 0);
            animationGuide.anchoredPosition = new Vector2(0, 0);

            // The guide's size is the distance in viewport fractions between card and destination,
            // scaled to canvas units. For example, viewport x of 0.2 and 0.5 gives 0.3, times a
            // canvas width of 1080, which is 324.
            var width = mainCamera.WorldToViewportPoint(destination.transform.TransformPoint(new Vector3(0, 0, 0))).x - mainCamera.WorldToViewportPoint(card.transform.TransformPoint(new Vector3(0, 0, 0))).x;
            width = Mathf.Abs(width);
            var height = mainCamera.WorldToViewportPoint(destination.transform.TransformPoint(new Vector3(0, 0, 0))).y - mainCamera.WorldToViewportPoint(card.transform.TransformPoint(new Vector3(0, 0, 0))).y;
            height = Mathf.Abs(height);

            width *= mainCanvasRect.rect.width;
            height *= mainCanvasRect.rect.height;

            animationGuide.sizeDelta = new Vector2(width, height);

            var content = card.content;

            // The slot matches the quadrant: left and below uses 0, left and above 1, right and
            // above 2, right and below 3.
            Transform parent = animationGuide.GetChild(0);
            if (cardLeftBottom)
            {
                if (cardDown)
                {
                    parent = animationGuide.GetChild(0);
                }
            }
            

            if (cardLeftBottom && !cardDown)
            {
                parent = animationGuide.GetChild(1);
            }
            if (!cardLeftBottom && !cardDown)
            {
                parent = animationGuide.GetChild(2);
            }

            if (!cardLeftBottom)
            {
                if (cardDown)
                {
                    parent = animationGuide.GetChild(3);
                }
            }

            // worldPositionStays false, so the content takes the slot's local layout and the "Fly"
            // animation moves it from there.
            content.SetParent(parent, false);

            parent.GetComponent<Animator>().Play("Fly");
            // Called once for each card of a pair, so two zoom coroutines run together.
            ZoomWinnerParentAndBack();
        }


        public void ZoomWinnerParentAndBack()
        {
            StartCoroutine(ZoomAndOutCoroutine());
        }


        private IEnumerator ZoomAndOutCoroutine()
        {

            // The holder jumps to 1.8 times its size after 0.5 seconds and snaps back to 1 another
            // 0.5 seconds later, with no tween between.
            float scale = 1.8f;
            yield return new WaitForSeconds(0.5f);
            WinnerParentHolder.transform.localScale = new Vector3(scale, scale, scale);
            yield return new WaitForSeconds(0.5f);
            WinnerParentHolder.transform.localScale = Vector3.one;
        }


        [Subscribe(MemoryQuestionSignals.cmd_Fly_Center_End)]
        public void OnFlyToCenterEnd()
        {

            // Waits for both cards' flights to end before playing the correct sound and the winner
            // animation.
            cardsShown++;
            if (cardsShown < 2)
            {
                return;
            }
            CorrectFlip();
            correctPairAnimator.Play("Winnerpair");
        }

        [Subscribe(MemoryQuestionSignals.cmd_Win_Animated_End)]
        public void OnWinAnimationEnd()
        {
            //waiting to reset winner animations.
            for (int i = 0; i < 4; i++)
            {
                // Rebind returns each slot's Animator to its default state, so the next pair's
                // "Fly" starts fresh.
                Transform parent = animationGuideLeft.GetChild(i);
                parent.GetComponent<Animator>().Rebind();
            }
            for (int i = 0; i < 4; i++)
            {
                Transform parent = animationGuideRight.GetChild(i);
                parent.GetComponent<Animator>().Rebind();
            }
            //end resetting

            cardsShown = 0;
            // The matched cards' content leaves the flight slots and goes into the collected
            // view's grid.
            card1.content.SetParent(collectedGrid);
            card2.content.SetParent(collectedGrid);
            card1.ResetPosition();
            card2.ResetPosition();
            card1 = null;
            card2 = null;
            EnableClicking();

            // Checked after every matched pair; only when the model reports it answered correctly
            // does the mission move on.
            if (model.IsAnsweredCorrect)
            {
                // Runs 2 timeline units later, leaving time after the last pair is collected.
                timeline.Add(() => context.AnswerAndNext(true), 2);
            }
        }

        private void Lose()
        {
            // The 0.5 second delay leaves both mismatched cards visible before the wrong
            // animation.
            StartCoroutine(LoseAfterSeconds(0.5f));
        }

        private IEnumerator LoseAfterSeconds(float delay)
        {
            yield return new WaitForSeconds(delay);
            WrongFlip();
            card1.AnimateWrong();
            card2.AnimateWrong();
        }

        [Subscribe(MemoryQuestionSignals.cmd_Hide_Card_Ended)]
        public void OnHideCardEnded(MemoryItem item)
        {
            // Reveal-phase hides only clear the flag and count toward enabling clicks.
            if (item.isShowingFirstTime)
            {
                item.isShowingFirstTime = false;

                cardsShownFirstTime++;
                // When the last revealed card has hidden, play can start.
                if (cardsShownFirstTime == model.items.Length)
                {
                    EnableClicking();
                }

                return;
            }

            // Counts down a wrong pair as it hides; at 0 both cards are face down, so the
            // selection is cleared and clicks are enabled again.
            cardsShown--;
            if (cardsShown == 0)
            {
                card1 = null;
                card2 = null;
                EnableClicking();
            }
        }

        public void FirstFlip(MemoryItemModel model)
        {
            // If the card's content has its own audio clip, that clip plays instead of the default
            // first-flip sound.
            if (model.model.audio_url_clip != null)
            {
                bus.Publish("cmd://audio-clip/play", model.model.audio_url_clip);
            } else
            {
                bus.Publish("cmd://audio-sfx/play", MemoryQuestionSignals.sfx_First_Flip);
            }
        }

        public void SecondFlip(MemoryItemModel model)
        {
            // Same rule for the second card, with the second-flip sound as the default.
            if (model.model.audio_url_clip != null)
            {
                bus.Publish("cmd://audio-clip/play", model.model.audio_url_clip);
            } 
            else
            {
                bus.Publish("cmd://audio-sfx/play", MemoryQuestionSignals.sfx_Second_Flip);
            }
        }

        public void CorrectFlip()
        {
            bus.Publish("cmd://audio-sfx/play", MemoryQuestionSignals.sfx_Correct_Flip);
        }

        public void WrongFlip()
        {
            bus.Publish("cmd://audio-sfx/play", MemoryQuestionSignals.sfx_Incorrect_Flip);
        }

        public void StartChime()
        {
            bus.Publish("cmd://audio-sfx/play", MemoryQuestionSignals.sfx_Start_Chime);
        }

        public void StartFlipLoop()
        {
            // Sent to the music channel, unlike the one-shot sound effects.
            bus.Publish("cmd://music/play", MemoryQuestionSignals.sfx_Flip_Loop);
        }

        public void StopFlipLoop()
        {
            // Pauses the loop by clip name and sets willStartFromZero to true.
            bus.Publish("cmd://music/pause", new AudioPauseModel() { pausedClipName = MemoryQuestionSignals.sfx_Flip_Loop, willStartFromZero = true });
        }
    }
}
