/*
 * Relays the end of the fly-to-center animation as a message on the shared bus.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Music;

namespace Fenremex.App.QuestionType_Memory
{
    public class MemoryCardHolder : MonoBehaviourV2
    {
       public void FlyToCenterEnd()
        {
            bus.Publish("cmd://memory-question/animation/fly-to-center/end");
        }
    }
}
