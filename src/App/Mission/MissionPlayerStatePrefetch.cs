/*
 * Prefetch state, marked AutoProcess. Process asks the playlist's current item to prepare, and
 * when the item reports ready, the callback moves the manager on to the Prerender state.
 */
using Fenremex.App.Mission;

namespace Fenremex.App.Mission 
{
    internal class MissionPlayerStatePrefetch : MissionPlayerStateAbstract
    {
        public MissionPlayerStatePrefetch(MissionPlayerManager context, MissionPlayerManager.State name) : base(context, name) { }

        public override bool AutoProcess
        {
            get { return true;}
        }

        public override void Process()
        {
            var playItem = context.missionPlaylist.currentItem;
            playItem.Prepare(OnStatusChange);
        }

        public void OnStatusChange(PlayItem item)
        {
            context.GoToState(MissionPlayerManager.State.Prerender);
        }
    }
}
