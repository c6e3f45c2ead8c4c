/*
 * Analytics payload named waiting-for-spinner; AsDictionary sends seconds_passed and screen as
 * strings along with event_name and type.
 */
using Fenremex.App.LiveBattle;

namespace Fenremex.App.UI
{
    public class StatSpinnerTime : LogStatModel
    {
        public int seconds_passed;
        public string screen;

        public StatSpinnerTime(int seconds_passed, string screen) : base("waiting-for-spinner")
        {
            this.seconds_passed = seconds_passed;
            this.screen = screen;
        }
    }
}
