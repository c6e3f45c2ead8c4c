/*
 * Test scene component that feeds the next-mission panel a fixed sample mission on awake.
 */
using Fenremex.App.Mission;
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.Network;

namespace Fenremex.TDD
{
    public class ux_MissionEndscreen_NextMission : MonoBehaviourV2
    {
        #region ux Fields
        [InjectComponent("nextMission")] MissionEndscreenNextMissionManager nextMission;
        #endregion

        protected override void AfterAwake()
        {
            // Sample values, built locally rather than fetched: a 0.22 completion ratio, a
            // "not-started" state and a "pink" skin code.
            nextMission.ApplyModel(new MissionItemModel()
                {
                    percent_completed_ratio=0.22f, 
					state = "not-started", 
					description  = "test description",
					level_title = "level", 
                    image_url="http://assets.example/images/trainers/9836aff1139cf033495473f185870d3f.png", 
                    skin_code = "pink"
                }
            );
        }
    }
}
