/*
 * Test component for the mission header, bound to the "/mission/header" test case; its ApplyModel
 * forwards each MissionProgressState to the header.
 */
using Fenremex.App.Mission;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.App.UI;
using Fenremex.Core.Logging;
using Fenremex.TDD;

namespace Fenremex.TDD
{
    public class ux_MissionHeader : ComponentTester<MissionProgressState>
    {
        [InjectComponent("missionHeader")]
        private MissionHeader missionHeader;

        protected override string TestCaseURL{
            get {return "/mission/header";}
        }

        private void ApplyModel(MissionProgressState progress) {
            missionHeader.ApplyModel(progress);
        }
    }
}
