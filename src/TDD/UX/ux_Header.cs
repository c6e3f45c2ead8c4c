/*
 * Test scene component that fills the injected header with the inspector text once injection has
 * finished.
 */
using Fenremex.App.UI;
using Fenremex.Core.IOC;

namespace Fenremex.TDD.UX
{
    public class ux_Header : MonoBehaviourV2
    {
        public string HeaderText;

        [InjectComponent("header")] private Header _header;

        protected override void AfterAwake()
        {
            logger.Debug("---Start", new object[0]);
            // Runs in AfterAwake so the injected header is available.
            _header.ApplyModel(new HeaderModel { title = HeaderText });
        }
    }
}
