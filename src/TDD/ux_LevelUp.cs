/*
 * Test harness that feeds LevelUpModel instances under the /mission/levelup test case to the
 * injected LevelUp component.
 */
using Fenremex.Core.IOC;
using Fenremex.App.LevelUp;

namespace Fenremex.TDD
{
    public class ux_LevelUp : ComponentTester<LevelUpModel>
    {
        [InjectComponent("levelUp")]
        private LevelUp levelUp;

        override protected string TestCaseURL
        {
            get
            {
                return "/mission/levelup";
            }
        }

        private void ApplyModel(LevelUpModel model)
        {
            levelUp.ApplyModel(model);
        }
    }
}
