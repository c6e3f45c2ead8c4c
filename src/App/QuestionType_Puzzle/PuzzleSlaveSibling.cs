/*
 * Pairs two puzzle pieces whose master should sit at a fixed offset from the slave, and snaps and
 * groups them when they come close. AttractMaster moves only the master piece. AttractMasterGroup
 * hands the master's group and the move delta to the group helper. Both then call GroupItems,
 * which gives the pair a shared group id and highlights the master.
 */
using UnityEngine;
using Fenremex.TDD;
using Fenremex.Core.IOC;
using Fenremex.App.UI;
using Fenremex.App.User;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace Fenremex.App.QuestionType_Puzzle
{
	public class PuzzleSlaveSibling{

		GameObject GoSlaveItem;
		GameObject GoMasterItem;

		public PuzzleItem PuzzleSlaveItem;
		public PuzzleItem PuzzleMasterItem;

		/// <summary>
		/// Snap distance in anchored-position units; a miss of exactly 60 does not snap.
		/// </summary>
		static readonly int THRESHOLD = 60;

		public PuzzleSlaveSibling(GameObject slave, GameObject master, Vector2 masterRelativePosition){
			GoSlaveItem = slave;
			ExpectedMasterPosition = masterRelativePosition;
			GoMasterItem = master;

			PuzzleSlaveItem = GoSlaveItem.GetComponent<PuzzleItem>();
			PuzzleMasterItem = GoMasterItem.GetComponent<PuzzleItem>();
		}

		Vector2 ExpectedMasterPosition;
		public bool AttractMaster(){

			// Target for the master: a slave at (100,0) with offset (50,0) gives (150,0). A master
			// at (160,20) is about 22 away from that target and snaps.
			Vector2 attractPosition = GoSlaveItem.GetComponent<RectTransform>().anchoredPosition + ExpectedMasterPosition;
			if ((attractPosition - GoMasterItem.GetComponent<RectTransform>().anchoredPosition)
				.magnitude <THRESHOLD)
			{
				GoMasterItem.GetComponent<RectTransform>().anchoredPosition = attractPosition;
				GroupItems();
				return true;
			}
			return false;
		}

		public bool AttractMasterGroup(){
			Vector2 attractPosition = GoSlaveItem.GetComponent<RectTransform>().anchoredPosition + ExpectedMasterPosition;
			Vector2 delta = (attractPosition - GoMasterItem.GetComponent<RectTransform>().anchoredPosition);
			if ((attractPosition - GoMasterItem.GetComponent<RectTransform>().anchoredPosition).magnitude < THRESHOLD)
			{
				// Passes the master's piece list and group id together with the delta from the
				// master to its target.
				GroupIdHelper.MoveGroup(PuzzleMasterItem.PiecesList, PuzzleMasterItem.groupId, delta);
				GroupItems();

				return true;
			}
			return false;
		}
			
		public void GroupItems(){

			// Two ungrouped pieces (id 0) get a fresh id. If only one has an id, the other takes
			// it.
			if (PuzzleSlaveItem.groupId == 0 && PuzzleMasterItem.groupId == 0) {
				PuzzleSlaveItem.groupId = GroupIdHelper.GenGroupId ();
				PuzzleMasterItem.groupId = PuzzleSlaveItem.groupId;
			}
			// always transfer the lighter (smallest group) to the heavier(larger group)
			else if (PuzzleSlaveItem.groupId != 0 && PuzzleMasterItem.groupId == 0){
				PuzzleMasterItem.groupId = PuzzleSlaveItem.groupId;
			}
			else if (PuzzleSlaveItem.groupId == 0 && PuzzleMasterItem.groupId != 0){
				PuzzleSlaveItem.groupId = PuzzleMasterItem.groupId;
			}
			else {
				// Both pieces are already grouped, so the helper gets the master's piece list and
				// both ids to relabel.
				GroupIdHelper.ChangeGroupId (PuzzleMasterItem.PiecesList, PuzzleSlaveItem.groupId, PuzzleMasterItem.groupId);
			}
			PuzzleMasterItem.HighLight ();
		}
	}
}
