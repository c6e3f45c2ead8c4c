/*
 * Test harness for the mission end screen, pointed at a fixed test case URL. Given a model with a
 * current mission, it copies the bonus array into a list, gives the current and suggested missions
 * the first two icon sprites, and applies the model to the end screen.
 */
using System.Collections.Generic;
using Fenremex.App.Mission;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;

namespace Fenremex.TDD 
{
    public class ux_MissionEndScreen : ComponentTester<MissionEndscreenModel>
    {
      	#region ux fields

        [InjectComponent("missionEndscreen")] MissionEndscreenManager missionEndscreen;
        [Inject("contentIcons")] ImageItemList missionIcons;
        
        #endregion

        protected override string TestCaseURL { get { return "/mission/end-screen/case-1"; } }

        private void ApplyModel(MissionEndscreenModel model)
        {
            if (model.current_mission == null)
            {
                return;
            }

            model.progress.bonusses = new List<BonusModel>();
            for(var i = 0; i < model.progress.bonusses_array.Length; i++)
            {
                model.progress.bonusses.Add(model.progress.bonusses_array[i]);
            }

            model.current_mission.image_url_sprite = this.missionIcons.imageItems[0].sprite;
            // Requires a non-null suggested mission and at least two icon items.
            model.suggested_mission.image_url_sprite = this.missionIcons.imageItems[1].sprite;

            missionEndscreen.ApplyModel(model);
        }
    }
}
