/*
 * Drives one mission or splash battle through a chain of state objects (initial, start, prefetch,
 * prerender, show, answer, end) and connects them to the message bus. StartMission or
 * StartSplashBattle picks the mode-specific start and end states, progress tracker and API.
 * GoToState then swaps the current state, calls its OnEnter and hands it to
 * MissionPlayerStateTransition, which tracks a coarser phase and decides which moves are allowed.
 * Bus subscriptions feed events back in: prerender-ready moves to Show, answers go through
 * AnswerQuestion, and answer responses reach OnAnswerAPIResponse, which moves on to Prefetch or
 * End. NextTrigger holds the step after each answer until its conditions and the Done request have
 * all arrived.
 */
using SimpleJson;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using Fenremex.App.SplashBattle;
using System;

namespace Fenremex.App.Mission
{

    public class MissionPlayerManager
    {
        internal Bus bus;
        [Inject]
        private ContentTreeModel contentTreeModel;
        [Inject]
        private ITimelineManager timeline;
        [Inject]
        internal DefaultMissionAPI defaultMissionApi;
        [Inject]
        internal SplashBattleAPI splashBattleApi;
        /// <summary>
        /// Points to defaultMissionApi after StartMission and to splashBattleApi after
        /// StartSplashBattle; null until one of them runs.
        /// </summary>
        internal IMissionAPI missionApi;
        private SmartLogger logger = SmartLogger.GetLogger<MissionPlayerManager>();

        /// <summary>
        /// Set from the question JSON in RenderCurrentQuestion. AnswerQuestion drops any answer
        /// whose question_id differs, and copies answerType into the answer it forwards.
        /// </summary>
        private string questionId;
        private string answerType;
        internal MissionPlaylist missionPlaylist;
        [Inject]
        internal MissionProgressManager defaultMissionProgress;
        [Inject]
        private SplashBattleProgressManager splashBattleMissionProgress;
        [Inject]
        private MissionInProgressModelBuilder mipBuilder;
        /// <summary>
        /// Same per-mode switch as missionApi: defaultMissionProgress or
        /// splashBattleMissionProgress.
        /// </summary>
        internal IMissionProgress missionProgress;
        internal ScreenHUD screenHUD;
        /// <summary>
        /// Reference point for answer_time_in_ms in AnswerQuestion; its initial value is the time
        /// the manager was built.
        /// </summary>
        internal DateTime questionStartTime = DateTime.Now;

        /// <summary>
        /// The state object GoToState last entered. NextQuestion and the API response handlers
        /// compare it by reference, the other checks compare it by name.
        /// </summary>
        private MissionPlayerStateAbstract currentState;
        private MissionPlayerStateInitial initialState;
        private MissionPlayerDefaultStateStart defaultStartState;
        private MissionPlayerDefaultStateEnd defaultEndState;
        private MissionPlayerSplashBattleStateStart splashBattleStartState;
        private MissionPlayerStatePrefetch prefetchState;
        private MissionPlayerStatePrender prerenderState;
        private MissionPlayerStateShow showState;
        private MissionPlayerStateAnswer answerState;
        /// <summary>
        /// endState and startState point at either the default or the splash-battle variant, and
        /// both variants carry the same State.End or State.Start name. GoToState resolves those two
        /// names through these fields.
        /// </summary>
        private MissionPlayerStateAbstract endState;
        private MissionPlayerSplashBattleStateEnd splashBattleEndState;
        private MissionPlayerStateAbstract startState;

        private MissionPlayerStateTransition transitionHandler;
        /// <summary>
        /// True for splash battles. In that mode an answer does not call NextQuestion itself, and
        /// the next step waits for the show-dyk command on the bus.
        /// </summary>
        private bool isNextTriggeredFromWorkflow;

        /// <summary>
        /// One instance for the manager's lifetime, updated in place from the lane-chooser shadow
        /// topic and handed by reference to the DYK and lane-chooser screens.
        /// </summary>
        private LaneChooserModel laneChooserModel = new LaneChooserModel();
        /// <summary>
        /// Replaced on every mission start and every accepted answer, so conditions counted for one
        /// answer never carry over to the next.
        /// </summary>
        internal NextTrigger nextTrigger;

        internal MissionInProgressModel missionInProgress;
        /// <summary>
        /// Delay passed to timeline.Add when OnDidYouKnowOk is scheduled without waiting for a
        /// button; set to 20 at each start.
        /// </summary>
        private int DidYouKnowOkSpoofInterval;

        /// <summary>
        /// Returns to the initial state; GoToState does nothing if the manager is already there.
        /// </summary>
        public void ResetState()
        {
            isNextTriggeredFromWorkflow = false;
            GoToState(State.Initial);
        }

        /// <summary>
        /// Publishes the same unfreeze command that RenderCurrentQuestion sends after showing a
        /// question.
        /// </summary>
        public void OnNextQuestionFail()
        {
            bus.Publish("cmd://freeze-gun/unfreeze");
        }


        /// <summary>
        /// transitionHandler is created before InitializeStates. Its phase starts at
        /// TransitionState.Initial as the enum default, so only a move to State.Start is accepted
        /// until Initialize runs.
        /// </summary>
        [Inject]
        public MissionPlayerManager(Bus bus, ScreenHUD screenHUD, MissionPlaylist missionPlaylist)
        {
            this.bus = bus;
            this.screenHUD = screenHUD;
            this.missionPlaylist = missionPlaylist;

            transitionHandler = new MissionPlayerStateTransition(this);

            InitializeStates();
        }

        /// <summary>
        /// Only accepted from the initial state; otherwise it logs and returns without touching the
        /// HUD. It opens a HUD transaction whose abort handler resets the manager, wires the
        /// default start/end states, progress tracker and API, and enters Start. The transaction is
        /// closed later in OnStartMissionReady or OnStartMissionAPIResponse.
        /// </summary>
        public void StartMission(MissionItemModel missionItemModel)
        {
            if (currentState.name != State.Initial)
            {
                logger.Error("Should be in the initial state here. State machine is broken!");
                return;
            }

            screenHUD.BeginTransaction("6f8ae7534df79445663ec0af8e28e983")
                .OnAbort(MissionAbortedLogic);

            startState = defaultStartState;
            endState = defaultEndState;
            missionProgress = defaultMissionProgress;
            missionApi = defaultMissionApi;
            isNextTriggeredFromWorkflow = false;
            DidYouKnowOkSpoofInterval = 20;

            defaultStartState.Init(missionItemModel);
            defaultEndState.Init(missionItemModel);

            nextTrigger = new NextTrigger();

            GoToState(State.Start);
        }

        /// <summary>
        /// Same sequence as StartMission with the splash-battle variants, except that
        /// isNextTriggeredFromWorkflow is set so answers wait for the workflow to request the next
        /// step.
        /// </summary>
        public void StartSplashBattle(BattleItemModel model)
        {
            if (currentState.name != State.Initial)
            {
                logger.Error("Should be in the initial state here. State machine is broken!");
                return;
            }

            screenHUD.BeginTransaction("6f8ae7534df79445663ec0af8e28e983")
                .OnAbort(MissionAbortedLogic);

            startState = splashBattleStartState;
            endState = splashBattleEndState;
            missionProgress = splashBattleMissionProgress;
            missionApi = splashBattleApi;
            isNextTriggeredFromWorkflow = true;
            DidYouKnowOkSpoofInterval = 20;

            splashBattleStartState.Init(model);
            splashBattleEndState.Init(model);

            nextTrigger = new NextTrigger();

            GoToState(State.Start);
        }


        /// <summary>
        /// Bus signal that prerendering finished; GoToState ignores it while the phase is still
        /// initial.
        /// </summary>
        [Subscribe("cmd://mission-playlist/prerender-ready")]
        public void OnPrerenderDone()
        {
            GoToState(State.Show);
        }

        /// <summary>
        /// Rejects answers whose question_id differs from the one last rendered, but only logs when
        /// called outside the answer state. For an accepted answer it starts a fresh NextTrigger
        /// and stamps the answer type and elapsed time: 3.2 s after questionStartTime gives 3200.
        /// It then records the result on the current playlist item and the progress tracker, and
        /// lets the current state process it.
        /// </summary>
        private void AnswerQuestion(AnswerActionParameters ansParams)
        {
            if (currentState.name != State.Answer)
            {
                logger.Error("You are in the incorrect state while answering a question! " + currentState.name);
            }

            if (ansParams.question_id != questionId)
            {
                logger.Error("AnswerQuestion comes out of sequence: {0} {1}", questionId, ansParams.question_id);
                return;
            }

            nextTrigger = new NextTrigger();

            ansParams.answer_type = answerType;

            DateTime now = DateTime.Now;
            ansParams.answer_time_in_ms = (int)(now - questionStartTime).TotalMilliseconds;

            answerState.Init(ansParams);
            missionPlaylist.currentItem.AnsweredQuestion(ansParams.is_correct);
            missionProgress.Answered(missionPlaylist.currentItem.missionQuestionModel.data, ansParams);

            currentState.Process();
        }

        public void AnswerIncorrectly()
        {
            missionPlaylist.currentItem.context.AnswerAndNext(false);
        }

        /// <summary>
        /// For default missions the next step follows the answer at once; in splash battles it
        /// waits for the separate show-dyk command.
        /// </summary>
        [Subscribe("cmd://mission-playlist/question/answer-and-show-dyk")]
        public void AnswerQuestionAndNext(AnswerActionParameters ansParams)
        {
            AnswerQuestion(ansParams);
            if (!isNextTriggeredFromWorkflow)
            {
                NextQuestion();
            }
        }

        [Subscribe("cmd://lane-chooser/shadow")]
        public void OnLaneChooserUpdated(LaneChooserModel laneChooserModel)
        {
            this.laneChooserModel.Update(laneChooserModel);
        }

        /// <summary>
        /// The context is read before scheduling. The level-up screen therefore keeps the item that
        /// was current when the update arrived, even if the playlist moves on before the timeline
        /// runs it.
        /// </summary>
        [Subscribe("cmd://mission/level-up/updated")]
        public void OnLevelUpUpdated(MissionProgressState missionState)
        {
            MissionContext context = missionPlaylist.currentItem.context;
            timeline.Add(() =>
                bus.Publish("cmd://mission-playlist/levelup/show", new IMissionScreenModel()
                { model = missionState, context = context }
            ), 90);
            timeline.Delay(10);
        }

        /// <summary>
        /// Handles three cases. At the end state with a callback already given to this answer's
        /// NextTrigger, it returns to the initial state and then either closes navigation (splash
        /// battle) or publishes the suggested next mission (default). At the end state without one,
        /// it registers the callback described below. Otherwise it appends the did-you-know screen
        /// when due and registers a callback that either enables that screen's next button or
        /// schedules OnDidYouKnowOk directly.
        /// </summary>
        [Subscribe("cmd://mission-playlist/question/show-dyk")]
        public void NextQuestion()
        {
            if (currentState == endState && nextTrigger.HasCallback)
            {
                GoToState(State.Initial);

                if (endState == splashBattleEndState)
                {
                    bus.Publish("cmd://navigation/close");
                }

                if (endState == defaultEndState)
                {
                    bus.Publish("model://current/mission", this.missionInProgress.suggested_mission);
                    bus.DelayedPublish("model://current/mission/changed", this.missionInProgress.suggested_mission);
                }
            }
            else if (currentState == endState)
            {
                // The last answer's response came first and the playlist has run out: the end
                // state is still to be processed, as the callback below would have done.
                nextTrigger.Done(() => timeline.Add(OnDidYouKnowOk, DidYouKnowOkSpoofInterval));
            }
            else
            {
                PlayItem currItem = missionPlaylist.currentItem;
                if (IsShowDYK(currItem.showDYK))
                {
                    SimpleJson.JsonObject questionObj = missionPlaylist.currentItem.missionQuestionModel.data;
                    var isCorrectAnswer = currItem.isCorrect;
                    // Flags the last question only when the answer was correct and the shadow
                    // progress reports the session as ended.
                    var isLastQuestion = isCorrectAnswer && this.missionInProgress.shadow.session_ended;
                    timeline.Append(() =>
                        bus.Publish("cmd://mission-playlist/didyouknow/show", new IMissionScreenModel()
                        {
                            model = new DYKMissionWrapper(questionObj, isCorrectAnswer, isLastQuestion, this.laneChooserModel),
                            context = currItem.context
                        }), 10);
                }

                // Done stores the callback and runs it only once both NextTrigger conditions are
                // met. It may therefore run right here, or later from PrefetchReady or
                // ApiResponseReceived.
                nextTrigger.Done(() =>
                {
                    if (IsShowDYK(currItem.showDYK))
                    {
                        bus.Publish("cmd://did-you-know/enable-next-button");
                    }
                    else
                    {
                        timeline.Add(OnDidYouKnowOk, DidYouKnowOkSpoofInterval);
                    }
                });
            }
        }

        /// <summary>
        /// A pending lane chooser forces the did-you-know path even for items that have none.
        /// </summary>
        private bool IsShowDYK(bool isCurrItemWithDYK)
        {
            return isCurrItemWithDYK || this.laneChooserModel.will_lane_chooser;
        }

        /// <summary>
        /// Reached from the did-you-know next command or from the timeline, and only acts in Show
        /// or End. When a lane chooser is pending, it shows the chooser instead of advancing the
        /// state. It then publishes an empty LaneChooserModel on the shadow topic, which
        /// OnLaneChooserUpdated merges back into laneChooserModel. OnLaneChooserFinished advances
        /// the state afterwards.
        /// </summary>
        [Subscribe("cmd://did-you-know/next")]
        public void OnDidYouKnowOk()
        {
            if (currentState.name == State.End || currentState.name == State.Show)
            {   
                if (this.laneChooserModel.will_lane_chooser)
                {   
                    bus.Publish("cmd://freeze-gun/unfreeze");
                    bus.Publish("cmd://lane-chooser/show", new IMissionScreenModel()
                    {
                        model = this.laneChooserModel,
                        context = null
                    });
                    bus.DelayedPublish("cmd://lane-chooser/shadow", new LaneChooserModel());
                }
                else {
                    currentState.Process();
                }
            }
            else
            {
                logger.Error("Wait until current state == State.End or State.Show and call currentState.Process() {0}", currentState);
            }
        }

        /// <summary>
        /// Finishes the lane-chooser detour started in OnDidYouKnowOk by letting the current state
        /// continue.
        /// </summary>
        [Subscribe("cmd://lane-chooser/next")]
        public void OnLaneChooserFinished()
        {
            currentState.Process();
        }

        /// <summary>
        /// Start and End each get two objects sharing one State name; startState and endState
        /// decide at mission start which pair is live. The manager begins in initialState, entered
        /// here directly rather than through GoToState or the transition handler.
        /// </summary>
        private void InitializeStates()
        {
            initialState = new MissionPlayerStateInitial(this, State.Initial);
            defaultStartState = new MissionPlayerDefaultStateStart(this, State.Start);
            splashBattleStartState = new MissionPlayerSplashBattleStateStart(this, State.Start);
            prefetchState = new MissionPlayerStatePrefetch(this, State.Prefetch);
            prerenderState = new MissionPlayerStatePrender(this, State.Prerender);
            showState = new MissionPlayerStateShow(this, State.Show);
            answerState = new MissionPlayerStateAnswer(this, State.Answer);
            defaultEndState = new MissionPlayerDefaultStateEnd(this, State.End);
            splashBattleEndState = new MissionPlayerSplashBattleStateEnd(this, State.End);
            currentState = initialState;
            currentState.OnEnter();
        }


        /// <summary>
        /// Records the question's id and answer type for AnswerQuestion, publishes the question
        /// with the item's context, tells the progress tracker, then releases the freeze.
        /// </summary>
        internal void RenderCurrentQuestion()
        {
            SimpleJson.JsonObject model = missionPlaylist.currentItem.missionQuestionModel.data;
            questionId = (string)model["id"];
            answerType = (string)model["answer_type"];

            bus.Publish("cmd://mission-playlist/question/show", new IMissionScreenModel()
            {
                model = model,
                context = missionPlaylist.currentItem.context
            });
            missionProgress.ShowQuestion(model);

            bus.Publish("cmd://freeze-gun/unfreeze");
        }


        /// <summary>
        /// Ignored unless the answer state is current, so a response arriving after an abort or
        /// reset does nothing. Otherwise the playlist merges any new questions and advances, and
        /// the in-progress model is rebuilt from the response. One NextTrigger condition is marked,
        /// and session_ended picks Prefetch or End.
        /// </summary>
        internal void OnAnswerAPIResponse(SimpleJson.JsonObject jsonObj)
        {
            if (currentState != answerState)
            {
                logger.Warning("OnAnswerAPIResponse: is not answer state, so do nothing {0}", currentState.name);
                return;
            }
            missionPlaylist.AnswerQuestionResponse(jsonObj);
            missionInProgress = mipBuilder.Build(jsonObj);
            missionProgress.AnswerResponseReceived(missionInProgress);

            nextTrigger.ApiResponseReceived();

            if (!missionInProgress.progress.session_ended)
            {
                GoToState(State.Prefetch);
            }
            else
            {
                defaultEndState.Init(missionInProgress);
                GoToState(State.End);
            }
        }

        /// <summary>
        /// Moves to the named state. Repeating the current state is a no-op, and MayTransition
        /// blocks every target but Start while the phase is initial. Start and End resolve through
        /// startState and endState, and the transition handler sees the new state right after its
        /// OnEnter.
        /// </summary>
        internal void GoToState(State state)
        {
            logger.Debug("GoToState: {0}", state);
            if (currentState.name == state)
            {
                return;
            }

            if(!transitionHandler.MayTransition(state))
            {
                return;
            }

            switch (state)
            {
                case State.Initial:
                    currentState = initialState;
                    break;
                case State.Start:
                    currentState = startState;
                    break;
                case State.Prefetch:
                    currentState = prefetchState;
                    break;
                case State.Prerender:
                    currentState = prerenderState;
                    break;
                case State.Show:
                    currentState = showState;
                    break;
                case State.Answer:
                    currentState = answerState;
                    break;
                case State.End:
                    currentState = endState;
                    break;
            }

            currentState.OnEnter();
            transitionHandler.Process(currentState);
        }

        /// <summary>
        /// Resets HUD background mode and the transition phase, so a new StartMission is accepted.
        /// It then flushes the download caches and releases unused Unity assets.
        /// </summary>
        internal void OnInitialStateEnter()
        {
            screenHUD.isInBackgroundMode = false;
            transitionHandler.Initialize();
            missionPlaylist.Flush();
            UnityEngine.Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Registered as the HUD transaction's abort handler in both start methods.
        /// </summary>
        internal void MissionAbortedLogic()
        {
            ResetState();
            bus.Publish("cmd://mission/aborted");
        }

        /// <summary>
        /// Run by the transition handler when the initial state is entered during the start phase.
        /// </summary>
        internal void StartMissionAbortedLogic()
        {
            logger.Error("Mission start aborted.");
        }

        /// <summary>
        /// A response that arrives after the manager has left the start state still closes the HUD
        /// transaction, then is dropped. Otherwise the mission model, playlist and progress tracker
        /// are built from it and the player moves on to Prefetch.
        /// </summary>
        internal void OnStartMissionAPIResponse(SimpleJson.JsonObject resp)
        {
            UnityEngine.Resources.UnloadUnusedAssets();

            if (currentState != startState)
            {
                screenHUD.EndTransaction("6f8ae7534df79445663ec0af8e28e983");
                logger.Warning("OnStartMissionAPIResponse: Current state is not start state, so do nothing {0}", currentState.name);
                return;
            }
            missionInProgress = mipBuilder.Build(resp);
            missionPlaylist.Init(resp);
            missionProgress.Init(missionInProgress);
            GoToState(State.Prefetch);
        }

        /// <summary>
        /// Called by the transition handler on the first Show of the start phase. Closing the
        /// transaction publishes playlist-ready and switches the HUD to background mode.
        /// </summary>
        internal void OnStartMissionReady()
        {
            screenHUD.EndTransaction(() =>
                {
                    bus.Publish("cmd://mission-playlist/ready");
                    screenHUD.isInBackgroundMode = true;

                }, "6f8ae7534df79445663ec0af8e28e983");
        }

        internal void PrefetchAbortedLogic()
        {
        }


        /// <summary>
        /// Names shared by the state objects; Start and End each cover a default and a
        /// splash-battle object.
        /// </summary>
        internal enum State
        {
            Initial,
            Prefetch,
            Prerender,
            Start,
            Show,
            Answer,
            End,
        }

        /// <summary>
        /// Runs one callback after two conditions and a Done request have all arrived, in any
        /// order. For example, ApiResponseReceived drops the count to 1, Done stores the callback,
        /// and PrefetchReady drops the count to 0 and fires it. After that, further conditions push
        /// the count below zero and never fire again, but a later Done fires its callback at once.
        /// </summary>
        internal class NextTrigger
        {
            private SmartLogger logger = SmartLogger.GetLogger<NextTrigger>();
            private bool conditionMet = false;
            private Action callback;
            private int conditionsCount = 2;

            public NextTrigger()
            {
            }

            public void PrefetchReady()
            {
                logger.Debug("ConditionMet: PrefetchReady");
                ConditionMet();
            }

            public void ApiResponseReceived()
            {
                logger.Debug("ConditionMet: ApiResponseReceived");
                ConditionMet();
            }

            /// <summary>
            /// Done has been called for this answer: at the end state, the end screen has been
            /// asked for.
            /// </summary>
            public bool HasCallback
            {
                get { return callback != null; }
            }

            public void Done(Action callback)
            {
                this.callback = callback;
                Fire();
            }

            private void ConditionMet()
            {
                if (--conditionsCount == 0)
                {
                    conditionMet = true;
                    Fire();
                }
            }

            private void Fire()
            {
                if (conditionMet && callback != null)
                {
                    logger.Debug("Fire callback");
                    callback();
                }
            }
        }
    }

    /// <summary>
    /// Tracks a coarse phase beside the fine-grained states. Initial accepts only Start, Start
    /// waits for the first Show to close the start transaction, and Playing watches for End and for
    /// optional automatic shows. The phase only returns to Initial through Initialize.
    /// </summary>
    class MissionPlayerStateTransition
    {
        enum TransitionState
        {
            Initial,
            Start,
            Playing,
            End
        }

        SmartLogger logger = SmartLogger.GetLogger<MissionPlayerStateTransition>();
        MissionPlayerManager context;
        TransitionState state;

        // This attribute is controlled by the workflow
        // It's a flag to indicate that after prefetch is finished,
        // should trigger visualization automatically.
        bool needAutoShow;

        public MissionPlayerStateTransition(MissionPlayerManager context)
        {
            this.context = context;
        }

        public void Initialize()
        {
            logger.Debug("Initialize");
            state = TransitionState.Initial;
            needAutoShow = false;
        }

        /// <summary>
        /// Blocks every target except Start while in the initial phase; any target is allowed in
        /// later phases.
        /// </summary>
        public bool MayTransition(MissionPlayerManager.State target)
        {
            if (state == TransitionState.Initial && target != MissionPlayerManager.State.Start)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public void ShowWhenPrefetchDone()
        {
            needAutoShow = true;
        }

        /// <summary>
        /// States that auto-process run first. The phase blocks are separate ifs rather than
        /// else-ifs, so a phase changed in one block is handled by the next block in the same call.
        /// A first Show in the start phase, for example, moves to Playing and is then also checked
        /// by ProcessPlaying.
        /// </summary>
        public void Process(MissionPlayerStateAbstract target)
        {
            if (target.AutoProcess)
            {
                target.Process();
            }

            if (state == TransitionState.Initial)
            {
                ProcessInitial(target);
            }

            if (state == TransitionState.Start)
            {
                ProcessStart(target);
            }

            if (state == TransitionState.Playing)
            {
                ProcessPlaying(target);
            }

            if (state == TransitionState.End)
            {
                ProcessEnd(target);
            }
        }

        void ProcessInitial(MissionPlayerStateAbstract target)
        {
            if (target.name == MissionPlayerManager.State.Start)
            {
                state = TransitionState.Start;
                target.Process();
            }
        }

        void ProcessStart(MissionPlayerStateAbstract target)
        {
            if (target.name == MissionPlayerManager.State.Initial)
            {
                context.StartMissionAbortedLogic();
            }

            // The first Show ends the start phase, and the start transaction is closed before the
            // state is processed.
            if (target.name == MissionPlayerManager.State.Show)
            {
                context.OnStartMissionReady();
                target.Process();
                state = TransitionState.Playing;
            }
        }

        void ProcessPlaying(MissionPlayerStateAbstract target)
        {
            // needAutoShow is one-shot: it is cleared on the first Show after
            // ShowWhenPrefetchDone.
            if (needAutoShow && target.name == MissionPlayerManager.State.Show)
            {
                needAutoShow = false;
                target.Process();
            }

            if (target.name == MissionPlayerManager.State.Initial)
            {
                context.PrefetchAbortedLogic();
            }

            if (target.name == MissionPlayerManager.State.End)
            {
                state = TransitionState.End;
            }
        }

        void ProcessEnd(MissionPlayerStateAbstract target)
        {
        }
    }
}
