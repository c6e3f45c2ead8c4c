/*
 * Starts the ParentWorkflow injected under the name workflow whenever the parent workflow start
 * command is published.
 */
using UnityEngine;

using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;

using Fenremex.App.ParentHome;

namespace Fenremex.TDD {
    public class ux_ParentWorkflow : MonoBehaviourV2 {

        [InjectComponent("workflow")]
        private ParentWorkflow workflow;

        [Subscribe("cmd://the-app/parent-workflow/start")]
        public void StartWorkflow() {
            workflow.StartWorkflow();
        }
    }
}
