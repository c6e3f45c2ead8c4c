/*
 * Prerender state, marked AutoProcess, whose Process only publishes a prerender command on the
 * bus.
 */
namespace  Fenremex.App.Mission 
{
    internal class MissionPlayerStatePrender : MissionPlayerStateAbstract
    {
        public MissionPlayerStatePrender(MissionPlayerManager context, MissionPlayerManager.State name) : base(context, name) { }

        public override bool AutoProcess
        {
            get { return true;}
        }

        public override void Process()
        {
            context.bus.Publish("cmd//mission-playlist/prerender");
        }
    }
}
