/*
 * Singleton holding shared content-tree references (root, featured missions, trainer nodes,
 * current mission) that other components read and assign.
 */
using Fenremex.Core.IOC;

namespace Fenremex.App.Mission
{
	[Singleton]
	public class ContentTreeModel {
        public TreeNode root;
        public TreeNode featured_missions;
        public TreeNode trainer_group;
        public TreeNode trainer_category;
        public TreeNode mission_trainer;
        public MissionItemModel mission;

        [Inject]
		public ContentTreeModel () {

		}
    }
}
