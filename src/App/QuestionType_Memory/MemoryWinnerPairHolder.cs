using Fenremex.Core.IOC;

namespace Fenremex.App.QuestionType_Memory
{
    /// <summary>
    /// An animation event on the winner-pair animation calls WinnerAnimationEnd to publish the
    /// win-ended signal.
    /// </summary>
    public class MemoryWinnerPairHolder : MonoBehaviourV2
    {
      

        public void WinnerAnimationEnd()
        {
            this.bus.Publish("cmd://memory-question/animation/win/ended");
        }

    }
}
