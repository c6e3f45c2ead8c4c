/*
 * Static helpers for puzzle piece groups. Ids come from one static counter shared by every puzzle.
 * ChangeGroupId merges groups by relabeling every piece of one group with another id. MoveGroup
 * shifts all pieces that share an id by the same offset, so joined pieces move as one.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Fenremex.App.QuestionType_Puzzle
{
    public class GroupIdHelper
    {
        private static int idCounter = 0;

        public static int GenGroupId()
        {
            // Pre-increment, so the first id is 1 and ids keep rising for the life of the process.
            return ++idCounter;
        }

        public static void ChangeGroupId(List<PuzzleItem> PiecesList, int from, int to)
        {
            foreach (PuzzleItem puzzleItem in PiecesList)
            {
                if (puzzleItem.groupId == from)
                {
                    // For example, groups 3, 3 and 5, changed from 5 to 3, become one group 3 of
                    // three pieces.
                    puzzleItem.groupId = to;
                }
            }
        }

        public static void MoveGroup(List<PuzzleItem> piecesList, int groupId, Vector2 distance)
        {
            foreach (PuzzleItem puzzleItem in piecesList)
            {
                if (puzzleItem.groupId == groupId)
                {
                    // The offset is added to each piece's anchoredPosition.
                    puzzleItem.gameObject.GetComponent<RectTransform>().anchoredPosition += distance;
                }
            }
        }
    }
}
