/*
 * Makes one puzzle piece draggable on the table and joins it to others. groupId 0 marks a loose
 * piece; pieces sharing a non-zero groupId are dragged, raised and snapped together. InitSiblings
 * links the piece to its grid neighbours with their built offsets, Snap asks those links to pull
 * pieces together on drag end, and when all pieces share one non-zero group the completion
 * callback fires. Until its first animated move ends, the piece ignores presses and drags.
 */
using Fenremex.App.Arcade;
using Fenremex.Core.IOC;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Fenremex.App.QuestionType_Puzzle {

	public partial class PuzzleItem : MonoBehaviourV2, IPointerUpHandler, IPointerDownHandler, IEndDragHandler, IBeginDragHandler, IDragHandler {
		
		public RectTransform tableRect;
		public int groupId = 0;
		/// <summary>
		/// Shared list of all pieces, set by InitSiblings.
		/// </summary>
		public List<PuzzleItem> PiecesList;
		public List<PuzzleSlaveSibling> SlaveSiblings;

		private Vector2 destinationPosition;
		private bool animate = false;
		private RectTransform myRectTransform;
		private PuzzleBuilder.CompletedCallback OnPuzzleCompleted;
		private float originalscale;
		private Animator ItemAnimator;
		private float ANIMATIONSPEED = 10f;
		/// <summary>
		/// Cleared only when an animated move reaches its destination.
		/// </summary>
		private bool isInitializing = true;

		[Inject("mainCamera")]
		private Camera mainCamera;

		private Vector3 canvasMin;
		private Vector3 canvasMax;

		public RectTransform MyRectTransform {
			get {
				if (this.myRectTransform == null) {
					myRectTransform = this.gameObject.GetComponent<RectTransform> ();
				}
				return myRectTransform;
			}
		}

		/// <summary>
		/// Runs after BuildPieces set the scale, so originalscale holds the built scale (360 for 3
		/// columns) that the 1.1× press enlargement returns to.
		/// </summary>
		public void Start() {
			RectTransform canvasRect = tableRect;
			canvasMin = canvasRect.TransformPoint (canvasRect.rect.min);
			canvasMax = canvasRect.TransformPoint (canvasRect.rect.max);

			ItemAnimator = this.gameObject.GetComponentInChildren<Animator> ();
			originalscale = this.gameObject.transform.localScale.x;
		}

		/// <summary>
		/// Moves the piece t = 0.5 * deltaTime * 10 of the way each frame, about 0.083 at 60 fps.
		/// Within 2 units it stops, unlocks input and publishes piece-shuffle-end once for this
		/// move.
		/// </summary>
		public void Update() {
			if (this.animate) {
				this.transform.localPosition = Vector2.Lerp (this.MyRectTransform.anchoredPosition, destinationPosition, 0.5f * Time.deltaTime * ANIMATIONSPEED); 
				if ((this.MyRectTransform.anchoredPosition - destinationPosition).magnitude < 2) {
					this.isInitializing = false;
					this.animate = false;
					bus.Publish ("cmd://puzzle-game/piece-shuffle-end");
				}
			}
		}

		public void HighLight () {
			ItemAnimator.Play ("PuzzleHighligthAnim", -1, 0);
		}

		public void SetPuzzleCompletedCallback(PuzzleBuilder.CompletedCallback puzzleCompleted){
			this.OnPuzzleCompleted = puzzleCompleted;
		}

		/// <summary>
		/// Both paths return at the first link that succeeds.
		/// </summary>
		public bool Snap() {
			if (groupId == 0) {
				return SnapItem ();
			} else {
				return SnapGroup ();
			}
		}

		private bool SnapItem() {
			foreach(var alpha in this.SlaveSiblings) {
				if (alpha.AttractMaster ()) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Searches every member of this group, trying only links to neighbours outside it.
		/// </summary>
		private bool SnapGroup() {
			foreach (var item in this.PiecesList) {
				if (item.groupId == groupId) {
					foreach (var slaveSibling in item.SlaveSiblings) {
						if (slaveSibling.PuzzleSlaveItem.groupId != groupId) {
							if (slaveSibling.AttractMasterGroup ()) {
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Must run in the built, solved layout: each displacement is this piece's position minus
		/// the neighbour's. idx is row-major and stride the column count; with 3 columns piece 4
		/// links to 3, 5, 1 and 7, while piece 2 links only to 1 and 5, as 3 % 3 == 0 starts a new
		/// row.
		/// </summary>
		public void InitSiblings(int idx, int stride, List<PuzzleItem> itemslist) {
			this.SlaveSiblings = new List<PuzzleSlaveSibling> ();
			this.PiecesList = itemslist;

			//Left
			if (idx % stride > 0) {
				GameObject otherItem = itemslist [idx-1].gameObject;
				Vector2 displacement = this.MyRectTransform.anchoredPosition - otherItem.gameObject.GetComponent<RectTransform> ().anchoredPosition;
				PuzzleSlaveSibling slave = new PuzzleSlaveSibling (otherItem, this.gameObject, displacement);
				this.SlaveSiblings.Add (slave);
			}
			//Right
			if (idx != (itemslist.Count - 1) && ((idx+1) % stride) > 0) {
				GameObject otherItem = itemslist [idx+1].gameObject;
				Vector2 displacement = this.MyRectTransform.anchoredPosition - otherItem.gameObject.GetComponent<RectTransform> ().anchoredPosition;
				PuzzleSlaveSibling slave = new PuzzleSlaveSibling (otherItem, this.gameObject, displacement);
				this.SlaveSiblings.Add (slave);
			}
			//Top
			if ((idx - stride) >= 0) {
				GameObject otherItem = itemslist [idx-stride].gameObject;
				Vector2 displacement = this.MyRectTransform.anchoredPosition - otherItem.gameObject.GetComponent<RectTransform> ().anchoredPosition;
				PuzzleSlaveSibling slave = new PuzzleSlaveSibling (otherItem, this.gameObject, displacement);
				this.SlaveSiblings.Add (slave);
			}
			//Bottom
			if ((idx + stride) < itemslist.Count) {
				GameObject otherItem = itemslist [idx+stride].gameObject;
				Vector2 displacement = this.MyRectTransform.anchoredPosition - otherItem.gameObject.GetComponent<RectTransform> ().anchoredPosition;
				PuzzleSlaveSibling slave = new PuzzleSlaveSibling (otherItem, this.gameObject, displacement);
				this.SlaveSiblings.Add (slave);
			}
		}

		public void SetAnimatedDestination(Vector2 destination) {
			this.destinationPosition = destination;
			this.animate = true;
		}

		/// <summary>
		/// True only when piece 0 has a non-zero group and every other piece shares it.
		/// </summary>
		public bool isPuzzleCompleted() {
			int initialgroup = this.PiecesList [0].groupId;
			if (initialgroup == 0) {
				return false;
			}
			for (var i = 1; i < this.PiecesList.Count; i++) {
				int currentGroup = this.PiecesList [i].groupId;
				if (initialgroup != currentGroup) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Drags are dropped while more than one touch is down; group members move by this piece's
		/// world-space delta.
		/// </summary>
		public void OnDrag(PointerEventData eventData) {
			if (isInitializing) {
				return;
			}
			Vector3 processedPosition = this.ProcessPositionToInsideScreen (eventData);
			if (Input.touchCount > 1) {
				return;
			}
			Vector3 diference;
			diference = processedPosition - this.gameObject.GetComponent<RectTransform> ().position;
			this.gameObject.GetComponent<RectTransform> ().position = processedPosition;
			if (groupId != 0) {
				foreach (var item in PiecesList) {
					if (item.groupId == this.groupId && item != this) {
						RectTransform rectTransform = item.gameObject.GetComponent<RectTransform> ();
						rectTransform.position += diference;
					}
				}
			}
		}

		/// <summary>
		/// Loose pieces return to built scale before snapping. Completion is checked only after a
		/// successful snap with a callback set; then every piece highlights and the callback runs.
		/// </summary>
		public void OnEndDrag(PointerEventData eventData) {
			if (isInitializing) {
				return;
			}
			if (groupId == 0) {
				this.gameObject.transform.localScale = new Vector3(this.originalscale, this.originalscale, 1);
			}
			this.HighLightNeighbours (false);
			bool attract = this.Snap ();
			if (attract) {
				bus.Publish ("cmd://audio-sfx/play", "sfx://puzzle-game/drop-correct");
				bool completed = this.isPuzzleCompleted ();
				if (completed && this.OnPuzzleCompleted != null) {
					this.AnimateGroup ();
					this.OnPuzzleCompleted ();
				}
			} else {
				bus.Publish ("cmd://audio-sfx/play", "sfx://puzzle-game/drop-incorrect");
			}
		}

		public void AnimateGroup () {
			foreach (var item in this.PiecesList) {
				item.HighLight ();
			}
		}

		/// <summary>
		/// A loose piece becomes its parent's last child, drawing above the others; a grouped piece
		/// raises its whole group. Loose pieces also grow by 10%.
		/// </summary>
		public void OnBeginDrag(PointerEventData eventData) {
			if (isInitializing) {
				return;
			}
			bus.Publish ("cmd://audio-sfx/play", "sfx://puzzle-game/pickup");
			if (groupId == 0) {
				this.gameObject.transform.SetAsLastSibling ();
			} else {
				this.RaiseGroup ();
			}
			if (groupId == 0) {
				this.gameObject.transform.localScale = new Vector3(this.originalscale * 1.1f, this.originalscale * 1.1f, 1);
			}

			this.HighLightNeighbours (true);
		}

		/// <summary>
		/// Converts the pointer to a world point on the piece's plane, shifts the GetBounds values
		/// by the pending move and compares them with the table's corners. An axis keeps its
		/// current value only when the move goes further out, so an edge piece can still slide
		/// along the edge or move back in.
		/// </summary>
		private Vector3 ProcessPositionToInsideScreen(PointerEventData eventData) {
			Vector3 currentPosition = this.gameObject.GetComponent<RectTransform> ().position;
			Vector3 screenPoint;
			RectTransformUtility.ScreenPointToWorldPointInRectangle(
				transform.GetComponent<RectTransform>(),
				eventData.position,
				eventData.pressEventCamera,
				out screenPoint);
			Vector3 difference = screenPoint - currentPosition;

			RectTransform canvasRect = tableRect;
			// Recomputed each call so the limits follow the table's current transform.
			canvasMin = canvasRect.TransformPoint (canvasRect.rect.min);
			canvasMax = canvasRect.TransformPoint (canvasRect.rect.max);
			Vector2 bounds, max;
			this.GetBounds (out bounds, out max);

			bounds += new Vector2 (difference.x, difference.y);
			max += new Vector2 (difference.x, difference.y);

			if (bounds.x < canvasMin.x && difference.x < 0) {
				screenPoint.x = currentPosition.x;
			}
			if (bounds.y < canvasMin.y && difference.y < 0) {
				screenPoint.y = currentPosition.y;
			}
			if (max.x > canvasMax.x && difference.x > 0) {
				screenPoint.x = currentPosition.x;
			}
			if (max.y > canvasMax.y && difference.y > 0) {
				screenPoint.y = currentPosition.y;
			}
			return screenPoint;
		}

		private void RaiseGroup() {
			foreach (var item in PiecesList) {
				if (item.groupId == this.groupId) {
					item.gameObject.transform.SetAsLastSibling ();
				}
			}
		}

		private void LowerGroup() {
			foreach (var item in PiecesList) {
				if (item.groupId == this.groupId) {
					item.gameObject.transform.SetAsFirstSibling ();
				}
			}
		}

		public void OnPointerDown(PointerEventData eventData) {
			if (isInitializing) {
				return;
			}
			if (groupId == 0) {
				this.gameObject.transform.localScale = new Vector3(this.originalscale * 1.1f, this.originalscale * 1.1f, 1);
			}
		}

		/// <summary>
		/// Unlike the other handlers, this also runs before the first animated move ends.
		/// </summary>
		public void OnPointerUp(PointerEventData eventData) {
			if (groupId == 0) {
				this.gameObject.transform.localScale = new Vector3(this.originalscale, this.originalscale, 1);
			}
		}

		public void HighLightNeighbours(bool highlight) {
		}
	}
}
