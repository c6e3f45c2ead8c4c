using System;
using Fenremex.App.Mission;
using SimpleJson;
using Fenremex.Core.Network;
using Fenremex.Core.Logging;

namespace Fenremex.App.Mission
{
    /// <summary>
    /// Sends the player's answer to the server.
    /// </summary>
    internal class MissionPlayerStateAnswer : MissionPlayerStateAbstract
    {
        private AnswerActionParameters answerActionParams;
        public MissionPlayerStateAnswer(MissionPlayerManager context, MissionPlayerManager.State name) : base(context, name) { }


        /// <summary>
        /// On entering the answer state
        /// </summary>
        public override void OnEnter()
        {
            // Marks when the question became answerable, for timing the answer.
            context.questionStartTime = DateTime.Now;
        }


        /// <summary>
        /// Set up parameters before processing
        /// </summary>
        /// <param name="answerActionParams">initialization data block</param>
        public void Init(AnswerActionParameters answerActionParams)
        {
            this.answerActionParams = answerActionParams;
        }

        /// <summary>
        /// Process the current state
        /// </summary>
        public override void Process()
        {
            // The transaction is opened before the request so an abort goes to the next-question
            // failure path.
            context.screenHUD.BeginTransaction("transaction://answer-question").OnAbort(context.OnNextQuestionFail);
            context.missionApi.AnswerQuestion(answerActionParams, context.OnAnswerAPIResponse);
        }
    }
}
