/*
 * Routes mission playlist commands to screen builders. Each show command builds the chosen screen,
 * resolves its IMissionScreen and applies the model and mission context. RenderQuestion picks a
 * question screen from the question and display types in a fixed priority order. Begin and End
 * track the visible screen in current: they raise a newly chosen screen to the front and
 * deactivate the previous one. End, halftime and end battle screens are destroyed once another
 * screen replaces them.
 */
using UnityEngine;

using Fenremex.Core.Audio;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.Logging;

using Fenremex.App.Arcade;

using JsonObject = SimpleJson.JsonObject;

namespace Fenremex.App.Mission {
    public class QuestionScreensWorkflow : MonoBehaviourV2 {
        public ScreenBuilder defaultQuestionScreen;
        public ScreenBuilder calculatorQuestionScreen;
        public ScreenBuilder basicImageAnswerQuestionScreen;
        public ScreenBuilder basicTextAnswerQuestionScreen;
        public ScreenBuilder dragnDropQuestionScreen;

        public ScreenBuilder endScreen;
        public ScreenBuilder halftimeScreen;
        public ScreenBuilder endBattleScreen;
        public ScreenBuilder didYouKnowScreen;
        public ScreenBuilder flyingCoinsScreen;

        public ScreenBuilder laneSwitcherScreen;

        public ScreenBuilder puzzleScreen;
        public ScreenBuilder fillInBlanksScreen;

        public ScreenBuilder memoryScreen;
        public ScreenBuilder videoshowScreen;
        public ScreenBuilder catapultScreen;
        public ScreenBuilder coloringPictureScreen;
        public ScreenBuilder bubblePopperScreen;
        public ScreenBuilder levelUpScreen;
        public ScreenBuilder highlightScreen;

        /// <summary>
        /// The screen End last recorded. It is null until the first ShowScreen, and the
        /// did-you-know and level-up shows leave it unchanged because they call Begin without End.
        /// </summary>
        private ScreenBuilder current;

        /// <summary>
        /// Both setters call Build on the coin screen and pass the flag to its CoinPanel.
        /// </summary>
        public void SetAudioFeedback(bool active) {
            flyingCoinsScreen.Build().Resolve<CoinPanel>().SetAudioFeedback(active);
        }

        public void SetCoinTravelAnimation(bool active) {
            flyingCoinsScreen.Build().Resolve<CoinPanel>().SetCoinTravelAnimation(active);
        }

        // create and warm up screens to avoid blocking in-game
        [Subscribe("cmd://mission-playlist/ready")]
        public void MissionPlaylistReady() {

            didYouKnowScreen.Build();

            flyingCoinsScreen.Build();
        }

        [Subscribe("cmd//mission-playlist/prerender")]
        public void PrerenderQuestion() {

            // Answers at once with prerender-ready; nothing is prerendered here.
            bus.Publish("cmd://mission-playlist/prerender-ready");
        }

        [Subscribe("cmd://mission-playlist/question/show")]
        public void RenderQuestion(IMissionScreenModel screenModel) {

            // The model must be a JsonObject whose question_type_impl and display_type_impl
            // entries already hold QuestionType and QuestionDisplayType objects, and whose
            // answer_type is a string. A missing answer_type throws at Equals.
            JsonObject jsonNode = (JsonObject)screenModel.model;

            QuestionType questionType = (QuestionType)jsonNode["question_type_impl"];
            QuestionDisplayType displayType = (QuestionDisplayType)jsonNode["display_type_impl"];
            string answerType = (string)jsonNode["answer_type"];

            logger.Debug("Showing question: {0} {1} {2}", jsonNode["id"], questionType.Name, displayType.Name);

            // Order decides overlaps. A calculator display or an AdaptiveAnswer answer type wins
            // over every question type. Within basic questions, a catapult display wins over text
            // or open, so a basic text question on a catapult display opens catapultScreen.
            // Anything matching no flag falls through to defaultQuestionScreen.
            if (displayType.isCalculator || answerType.Equals("AdaptiveAnswer")) {
                ShowScreen(calculatorQuestionScreen, screenModel.model, screenModel.context);
            } else if (questionType.isBasic) {

                if (displayType.isCatapult) {
                    ShowScreen(catapultScreen, screenModel.model, screenModel.context);
                } else if (questionType.isText || questionType.isOpen) {
                    ShowScreen(basicTextAnswerQuestionScreen, screenModel.model, screenModel.context);
                } else {
                    ShowScreen(basicImageAnswerQuestionScreen, screenModel.model, screenModel.context);
                }
            } else if (questionType.isDragAndDrop) {
                ShowScreen(dragnDropQuestionScreen, screenModel.model, screenModel.context);
            } else if (questionType.isFillInTheBlanks) {
                ShowScreen(fillInBlanksScreen, screenModel.model, screenModel.context);
            } else if (questionType.isPuzzle) {
                ShowScreen(puzzleScreen, screenModel.model, screenModel.context);
            } else if (questionType.isMemory) {
                ShowScreen(memoryScreen, screenModel.model, screenModel.context);
            } else if (questionType.isVideoshow) {
                ShowScreen(videoshowScreen, screenModel.model, screenModel.context);
            } else if (questionType.isColoringPicture) {
                ShowScreen(coloringPictureScreen, screenModel.model, screenModel.context);
            } else if (questionType.isBubblePopper) {
                ShowScreen(bubblePopperScreen, screenModel.model, screenModel.context);
            } else if (questionType.isHighlight) {
                ShowScreen(highlightScreen, screenModel.model, screenModel.context);
            } else {
                ShowScreen(defaultQuestionScreen, screenModel.model, screenModel.context);
            }
        }

        [Subscribe("cmd://mission-playlist/endscreen/show")]
        public void ShowEndScreen(IMissionScreenModel screenModel) {
            ShowScreen(endScreen, screenModel.model, screenModel.context);
        }

        [Subscribe("cmd://mission-playlist/endbattlescreen/show")]
        public void ShowEndBattleScreen(IMissionScreenModel screenModel) {
            ShowScreen(endBattleScreen, screenModel.model, screenModel.context);
        }

        [Subscribe("cmd://mission-playlist/halftimescreen/show")]
        public void ShowHalftimeScreenScreen(IMissionScreenModel screenModel) {
            ShowScreen(halftimeScreen, screenModel.model, screenModel.context);
        }

        [Subscribe("cmd://mission-playlist/didyouknow/show")]
        public void ShowDidYouKnowScreen(IMissionScreenModel screenModel) {
            // Built and given its model as in ShowScreen, but without End, so the previous screen
            // stays active and current does not move to this screen.
            Begin(didYouKnowScreen);
            IMissionScreen screen = didYouKnowScreen.Build().Resolve<IMissionScreen>();
            screen.ApplyModel(screenModel.model, screenModel.context);
        }

        [Subscribe("cmd://mission-playlist/levelup/show")]
        public void ShowLevelUpScreen(IMissionScreenModel screenModel) {
            Begin(levelUpScreen);
            IMissionScreen screen = levelUpScreen.Build().Resolve<IMissionScreen>();
            screen.ApplyModel(screenModel.model, screenModel.context);
        }

        [Subscribe("cmd://lane-chooser/show")]
        public void ShowLaneSwitcherScreen(IMissionScreenModel screenModel) {
            ShowScreen(laneSwitcherScreen, screenModel.model, screenModel.context);
        }

        private void ShowScreen(ScreenBuilder source, object model, MissionContext context) {
            // Begin, Build, ApplyModel, End: the previous screen is deactivated only after the new
            // one has its model.
            Begin(source);
            IMissionScreen screen = source.Build().Resolve<IMissionScreen>();
            screen.ApplyModel(model, context);
            End(source);
        }

        private void Begin(ScreenBuilder target) {
            // only change siblings if a different screen is needed
            if (current != target) {
                // The last sibling draws on top in a Unity UI hierarchy.
                target.SetAsLastSibling();
            }
        }

        /// <summary>
        /// Switching from endScreen to a question screen deactivates endScreen and then destroys
        /// it. Showing the same screen twice deactivates nothing and only reapplies the model.
        /// </summary>
        private void End(ScreenBuilder target) {
            if (current != target) {
                if (current != null) {
                    current.DeactivateScreen();
                }

                // Only these three are destroyed when left; other screens are just deactivated and
                // kept for reuse.
                if(current == halftimeScreen || current == endBattleScreen || current == endScreen) {
                    current.DestroyScreen();
                }
            }

            current = target;
        }
    }
}
