/*
 * Show state: entering it signals that prefetching is ready, and Process renders the current
 * question and then moves straight to the Answer state.
 */
using Fenremex.App.Mission;

namespace Fenremex.App.Mission 
{
    internal class MissionPlayerStateShow : MissionPlayerStateAbstract
    {
        public MissionPlayerStateShow(MissionPlayerManager context, MissionPlayerManager.State name) : base(context, name) { }

        public override void OnEnter()
        {
            context.nextTrigger.PrefetchReady();
        }

        public override void Process()
        {
            context.RenderCurrentQuestion();
            context.GoToState(MissionPlayerManager.State.Answer);
        }
    }
}
