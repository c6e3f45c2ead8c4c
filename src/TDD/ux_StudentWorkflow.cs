/*
 * Test host that starts the student workflow as soon as it wakes, without waiting for a
 * current-user change, using the component injected under the "workflow" key.
 */
using Fenremex.Core.IOC; 
using Fenremex.Core.IOC.Builder; 
using Fenremex.App; 

namespace Fenremex.TDD
{
    //The general host
    public class ux_StudentWorkflow : MonoBehaviourV2
    {
        [InjectComponent("workflow")]
        private StudentWorkflow workflow;

        protected override void AfterAwake()
        {
            workflow.StartWorkflow();
        }
    }       
}
