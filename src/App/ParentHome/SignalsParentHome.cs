/*
 * Holds the parent home signal keys: two model keys announce that parent home or child report data
 * is ready, and the command keys cover setting a goal on the web, requesting a child report,
 * moving from parent to child, and a splash battle button click.
 */
namespace Fenremex.App.ParentHome
{
    public static class SignalsParentHome
    {
        public const string model_ParentHome_Model_Ready = "model://parent-home/ready";
        public const string model_ChildReport_Model_Ready = "model://parent-home/child-report/model-ready";

		public const string cmd_ChildReport_Set_Goal_On_Web = "cmd://parent-home/child-report/set-goal-on-web";
		public const string cmd_ParentHome_ChildReport_Request = "cmd://parent-home/child-report/request/href";
		public const string cmd_ParentHome_To_ChildReport_Transition = "cmd://parent-home/child-report/request/parent-to-child-transition";
		public const string cmd_ParentHome_SplashBattle_Button_Click = "cmd://parent-home/splashbattle-button/click";
    }
}
