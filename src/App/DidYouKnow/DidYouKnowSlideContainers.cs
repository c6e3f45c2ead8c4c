/*
 * Shows a "did you know" fact panel during a mission, slides it in and out, and offers next and
 * skip buttons. The mission entry point builds a content model from the wrapper's JSON and passes
 * it on to the public ApplyModel. That method resets the animators, hands the content to
 * MorphDidYouKnow and starts the slide-in coroutine. MorphDidYouKnow turns the lane chooser flags,
 * answer correctness, last-question flag and presence of fact content into a DYKCriteria. It then
 * feeds the header, text/audio and button sections from that criteria. Clicks on the panel toggle
 * it, but only after EndShowStartHide or StartShowEndHide has cleared isInTransition.
 */
using Fenremex.App.Arcade;
using Fenremex.App.Arcade.Builder;
using Fenremex.App.UI;
using Fenremex.App.Mission;
using Fenremex.App.ThreeWayQ.Stats.Models;
using Fenremex.Core.Debugging;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.i18n;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Fenremex.Core.Asset;
using Fenremex.Core.Logging;

namespace Fenremex.App.DidYouKnow
{
    /// <summary>
    /// Holds what the panel shows: whether the header animation is visible, which of the two
    /// buttons are visible and their labels, and the lane chooser data the skip handler reads
    /// later.
    /// </summary>
    public class DYKCriteria
    {
        public bool IsWJDEnabled;
        public bool IsDefaultButtonEnabled;
        public bool IsSpecialButtonEnabled;
        public string defaultBtnText;
        public string specialBtnText;
        public LaneChooserModel laneChooserModel;

        public DYKCriteria(LaneChooserModel laneChooserModel, bool isWJDEnabled, bool isDefaultButtonEnabled, string defaultBtnText, bool isSpecialButtonEnabled, string specialBtnText)
        {
            this.laneChooserModel = laneChooserModel;
            IsWJDEnabled = isWJDEnabled;
            IsDefaultButtonEnabled = isDefaultButtonEnabled;
            IsSpecialButtonEnabled = isSpecialButtonEnabled;
            this.defaultBtnText = defaultBtnText;
            this.specialBtnText = specialBtnText;
        }
    }

    /// <summary>
    /// Mission screen that positions the fact panel and drives its Animator through the Slide, Hide
    /// and HideOffScreen triggers, keeping two flags that decide what a click does.
    /// </summary>
    public class
        DidYouKnowSlideContainer : MonoBehaviourV2, IPointerClickHandler, IMissionScreen
    {

        [InjectComponent("DidYouKnow")] MorphDidYouKnow didYouKnow;

        [Inject] DidYouKnowBuilder builder;

        public RectTransform actualPanel;
        public RectTransform placeholder;
        
        /// <summary>
        /// True while the panel is fully shown, so the next click hides it; false while it is
        /// hidden, so a click shows it again.
        /// </summary>
        private bool isClickHiding = false;
        /// <summary>
        /// Starts true so clicks are ignored until the first slide-in reports completion through
        /// EndShowStartHide.
        /// </summary>
        private bool isInTransition = true;

        void IMissionScreen.ApplyModel(object model, MissionContext context)
        {
            // The cast throws if the mission passes anything other than a DYKMissionWrapper.
            var wrapper = (DYKMissionWrapper)model;
            var dykModel = builder.Build(wrapper.JsonObject);
            var dykWrapper = new DYKContentWrapper(dykModel,
                wrapper.IsCorrectAnswer, wrapper.IsLastQuestion, wrapper.LaneChooserModel);
            ApplyModel(dykWrapper); 
        }
        
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            // HideDidYouKnow sets isInTransition, so the second check below fails on the same
            // click and one click never both hides and shows.
            if (isClickHiding && !isInTransition)
            {
                HideDidYouKnow(true);
            }

            if (!isClickHiding && !isInTransition)
            {
                StartCoroutine(ShowDidYouKnow(true));
            }

        }

        public void ApplyModel(DYKContentWrapper wrapper){
            // Rebind resets both Animators to their default state, so a reused panel starts fresh
            // before the new content and the Slide trigger arrive.
            didYouKnow.WJD.Rebind();
            gameObject.GetComponent<Animator>().Rebind();

            didYouKnow.ApplyModel(wrapper);
            StartCoroutine(ShowDidYouKnow());
            
        }

        IEnumerator ShowDidYouKnow(bool play_sound = false){
            isInTransition = true;
            
			// Waits two frames so the layout can update for the new content before actualPanel's
			// height is read below.
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();

            isClickHiding = false;
            
            // The placeholder is pinned to the bottom edge with the panel's height, and the panel
            // is pinned to the top edge and shifted down by that height; for a 300-unit panel the
            // placeholder is 300 tall and the panel sits at y = -300.
            placeholder.sizeDelta = new Vector2(placeholder.sizeDelta.x, actualPanel.sizeDelta.y);
            placeholder.anchorMax = new Vector2(placeholder.anchorMax.x, 0);
            placeholder.anchorMin = new Vector2(placeholder.anchorMin.x, 0);
            placeholder.pivot = new Vector2(0.5f, 0);
            placeholder.anchoredPosition = new Vector3(0, 0);

            actualPanel.anchorMax = new Vector2(placeholder.anchorMax.x, 1);
            actualPanel.anchorMin = new Vector2(placeholder.anchorMin.x, 1);
            actualPanel.anchoredPosition = new Vector3(0, -placeholder.sizeDelta.y);
            
            
            
            gameObject.GetComponent<Animator>().SetTrigger("Slide");

            // Only click-driven shows play the sound; the show started from ApplyModel is silent.
            if(play_sound) {
                bus.Publish("cmd://audio-sfx/play", "sfx://did-you-know/appear"); 
            }
            
        }
        
        /// <summary>
        /// Runs when the default button publishes the next command; it uses the HideOffScreen
        /// trigger and plays no sound.
        /// </summary>
        [Subscribe("cmd://did-you-know/next")]
        public void FullyHideDidYouKnow(){
            HideDidYouKnow(false, "HideOffScreen");
            
        }

        /// <summary>
        /// Blocks clicks until one of the two completion methods below clears isInTransition again.
        /// </summary>
        public void HideDidYouKnow(bool play_sound, string trigger = "Hide" ){
            isInTransition = true;
            gameObject.GetComponent<Animator>().SetTrigger(trigger);

            if(play_sound) {
                bus.Publish("cmd://audio-sfx/play", "sfx://did-you-know/disappear"); 
            }
            
        }

        /// <summary>
        /// Called when the panel has finished showing: the first call marks it shown and clickable,
        /// and a call while it is already marked shown replays "Appearjump" on the header animator
        /// from time 0.
        /// </summary>
        public void EndShowStartHide()
        {
            if (!isClickHiding)
            {
                isClickHiding = true;
                isInTransition = false;
            }
            else
            {
                didYouKnow.WJD.Play("Appearjump", 0, 0);
            }
        }

        /// <summary>
        /// Mirror of EndShowStartHide for the hidden state: it clears the shown flag and unblocks
        /// clicks, or replays "Appearjump" if the panel is already marked hidden.
        /// </summary>
        public void StartShowEndHide()
        {
            if (isClickHiding)
            {
                isClickHiding = false;
                isInTransition = false;
            }
            else
            {
                didYouKnow.WJD.Play("Appearjump", 0, 0);
            }
        }
    }

    public class MorphDidYouKnow : MonoBehaviourV2
    {
        [Inject] Babel babel;  
        
        [InjectComponent("secHeaderWJD")] private DYKSecHeaderWJD secHeaderWJD;
        [InjectComponent("secTopTextAndAudio")] private DYKSecTopTextAndAudio secTopTextAndAudio;
        [InjectComponent("secBottomTwoButtons")] private DYKSecBottomTwoButtons secBottomTwoButtons;

        /// <summary>
        /// Exposes the header section's animator so the slide container can rebind and replay it.
        /// </summary>
        public Animator WJD
        {
            get { return secHeaderWJD.wjd; }
        }

        public void ApplyModel(DYKContentWrapper wrapper)
        {
            // GetCriteria decides which parts of the panel show.
            DYKCriteria criteria = GetCriteria(wrapper);
            ContentModel model = wrapper.ContentModel;

            secHeaderWJD.ApplyModel(criteria.IsWJDEnabled);
            secTopTextAndAudio.ApplyModel(model);
            secBottomTwoButtons.ApplyModel(criteria);
        }

        /// <summary>
        /// Decides what shows. Only the lane chooser on a correct answer shows the special button;
        /// with no fact content, other cases show only the next button.
        /// </summary>
        private DYKCriteria GetCriteria(DYKContentWrapper wrapper)
        {
            // Lane chooser on a correct answer with no fact content gives no header, a default
            // button labelled "Run!", and a special button shown when skipping is allowed,
            // labelled "Next Question" or "Done!".
            bool isLaneChooser = wrapper.LaneChooserModel.will_lane_chooser;
            bool isThreeWayQSkip = wrapper.LaneChooserModel.lane_chooser_skip_allowed;
            bool isLastQuestion = wrapper.IsLastQuestion; 
            bool isExistDikon = IsExistDYK(wrapper);
            
            string btn_run_text = babel.GetText("Run!");
            string btn_next_text = babel.GetText("Next Question");
            string btn_done_text = babel.GetText("Done!");
            
            // On the last question the next button reads "Done!" instead of "Next Question".
            string btnNextTxt = isLastQuestion ? btn_done_text : btn_next_text;
            string btnSkipTxt = string.Empty;

            if (isLaneChooser) //with the optional lane chooser inside
            {
                // A wrong answer with no fact content has no match in this branch and falls
                // through to the final return.
                if (wrapper.IsCorrectAnswer) 
                {
                    if (isExistDikon)
                    {
                        return new DYKCriteria(wrapper.LaneChooserModel, true, true, btn_run_text, isThreeWayQSkip, btnNextTxt);
                    }
                    else
                    {
                        return new DYKCriteria(wrapper.LaneChooserModel, false, true, btn_run_text, isThreeWayQSkip, btnNextTxt);
                    }
                }
                else
                {
                    if (isExistDikon)
                    {
                        return new DYKCriteria(wrapper.LaneChooserModel, true, true, btnNextTxt, false, btnSkipTxt);
                    }
                }
            }
            else  //without the optional lane chooser inside
            {
                // Without the lane chooser, a correct or a wrong answer gives the same criteria
                // whenever fact content exists.
                if (wrapper.IsCorrectAnswer)
                {
                    if (isExistDikon)
                    {
                        return new DYKCriteria(wrapper.LaneChooserModel, true, true, btnNextTxt, false, btnSkipTxt);
                    }
                }
                else
                {
                    if (isExistDikon)
                    {
                        return new DYKCriteria(wrapper.LaneChooserModel, true, true, btnNextTxt, false, btnSkipTxt);
                    }
                }
            }
            // Fallback for every case without a match above: header hidden, only the default
            // button, labelled for next or done.
            return new DYKCriteria(wrapper.LaneChooserModel, false, true, btnNextTxt, false, btnSkipTxt);
        }

        /// <summary>
        /// Fact content counts as present when text or audio_url is non-empty; the loaded clip is
        /// not checked here.
        /// </summary>
        private bool IsExistDYK(DYKContentWrapper wrapper){
            return (!String.IsNullOrEmpty(wrapper.ContentModel.text) || !String.IsNullOrEmpty(wrapper.ContentModel.audio_url));
        }
    }

    public class DYKSecBottomTwoButtons : MonoBehaviourV2
    {
        [InjectComponent("btnSpecial")] private ActionButton btnSpecial;
        /// <summary>
        /// The same "btnDefault" object is injected twice, as ActionButton and as GenericButton, so
        /// both its action and its interactable state can be switched.
        /// </summary>
        [InjectComponent("btnDefault")] private ActionButton btnDefault;
        [InjectComponent("btnDefault")] private GenericButton btnDefaultGeneric;

        public LayoutElement lElemBtnSpecial;
        public LayoutElement lElemBtnDefault;
        public SkinModel btnSpecialSkinModel;

        private DYKCriteria criteria;

        /// <summary>
        /// The next button starts disabled and stays so until the enable-next-button command
        /// arrives.
        /// </summary>
        protected override void AfterAwake()
        {
            DisableButtonNextQuestion();
        }

        public void ApplyModel(DYKCriteria criteria)
        {
            this.criteria = criteria;

            // Pressing this button publishes the next command, which also reaches
            // DisableButtonNextQuestion below, so it disables itself against a second press.
            btnDefault.ApplyModel(new ButtonModel()
            {
                command = "cmd://did-you-know/next",
                text = criteria.defaultBtnText
            });

            // The skip command is handled by OnClickThreeWayQSkip in this same class.
            btnSpecial.ApplyModel(new ButtonModel()
            {
                command = "cmd://3wayq/skip/click",
                text = criteria.specialBtnText,
                skin = btnSpecialSkinModel
            });

            lElemBtnDefault.gameObject.SetActive(criteria.IsDefaultButtonEnabled);
            lElemBtnSpecial.gameObject.SetActive(criteria.IsSpecialButtonEnabled);
        }

        [Subscribe("cmd://did-you-know/next")]
        public void DisableButtonNextQuestion()
        {
            btnDefault.enabled = false;
            btnDefaultGeneric.interactable = false;
        }

        [Subscribe("cmd://did-you-know/enable-next-button")]
        public void EnableNextButton()
        {
            btnDefault.enabled = true;
            btnDefaultGeneric.interactable = true;
        }

        [Subscribe("cmd://3wayq/skip/click")]
        public void OnClickThreeWayQSkip()
        {
            // Reads the criteria stored by ApplyModel, so a skip click before ApplyModel has run
            // fails on a null reference.
            var skipLog = new ThreeWayQLogSkipModel(criteria.laneChooserModel.lane_chooser_coins_token, true);
            if (criteria.laneChooserModel.lane_chooser_collect_stats)
            {
                // The skip event is logged only when the lane chooser model asks for stats.
                bus.Publish("cmd://analytics/log-event", skipLog.AsDictionary());
            }

            // Sends an empty lane chooser model, then a delayed next command that hides the panel
            // and disables the next button.
            bus.Publish("cmd://lane-chooser/shadow", new LaneChooserModel());
            bus.DelayedPublish("cmd://did-you-know/next");
        }
    }

    public class DYKSecHeaderWJD : MonoBehaviourV2
    {
        public Animator wjd;

        /// <summary>
        /// Both the animator and its object are switched, so a hidden header does not animate.
        /// </summary>
        public void ApplyModel(Boolean isEnabled){
            wjd.enabled = isEnabled;
            wjd.gameObject.SetActive(isEnabled);
        }
    }

    public class DYKSecTopTextAndAudio : MonoBehaviourV2
    {
        
        [InjectComponent("Text")] FenremexText text;
        [InjectComponent("Audio")] AudioButton audioButton;
        
        public LayoutElement lElemAudioButton;
        public LayoutElement lElemText;
        public SkinModel skin;
        
        public void ApplyModel(ContentModel model)
        {
            // The audio button shows only when a clip is already loaded, not just when audio_url
            // is set.
            if (model.audio_url_clip != null)
            {
                lElemAudioButton.gameObject.SetActive(true);
                audioButton.ApplyModel(new AudioModel()
                {
                    audio_url = model.audio_url, clip = model.audio_url_clip
                });
            }
            else
            {
                lElemAudioButton.gameObject.SetActive(false);
            }

            // With no text the audio button takes the whole row through flexibleWidth 1; with text
            // it keeps its preferred width at 0.
            if (string.IsNullOrEmpty(model.text))
            {
                lElemText.gameObject.SetActive(false);
                lElemAudioButton.flexibleWidth = 1;
            }
            else
            {
                lElemText.gameObject.SetActive(true);
                lElemAudioButton.flexibleWidth = 0;
            }
            text.color = skin.button_text;
            text.text = model.text;
            
            // Autoplay starts only when a clip exists, matching the check above.
            if (model.audio_url_clip != null)
            {
                StartCoroutine(AutoplayAudioAfterAWhile());    
            }

        }

        /// <summary>   
        /// Plays the audio clip of the fact after a short delay.
        /// </summary>
        private IEnumerator AutoplayAudioAfterAWhile()
        {
            // Waits 0.7 seconds before calling PlayQuestionAudio on the audio button.
            yield return new WaitForSeconds(0.7f);
            audioButton.PlayQuestionAudio();
        }
    }
}
