/*
 * Runs a puzzle question as a mission screen. ApplyModel builds the model's pieces through a
 * PuzzleBuilder, plays a breaking sound and starts a delayed shuffle that publishes a freeze,
 * waits two seconds and animates the pieces to scattered spots. Each arriving piece publishes
 * piece-shuffle-end; once that count reaches pieces_count an unfreeze is published. The builder's
 * completion callback answers the mission context as correct.
 */
using Fenremex.App.Arcade;
using Fenremex.App.Mission;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.QuestionType_Puzzle {

	public class PuzzleGame : MonoBehaviourV2, IMissionScreen {
	 
		[Inject("mainCamera")]
		private Camera mainCamera;
		public int cols = 10;
		private Texture2D texture;
		public float aspect = 1;
		public Material mat;
		public RectTransform tablePanel;
		public ScrollRect scrollZoomHolder;
		private ZoomHelper zoomHelper;
		private Rect STARTINGRECT;
		private PuzzleBuilder PBuilder;
		private int piecesCount = 0;
		private bool isInPlace = true;
		public GameObject PuzzleHighLightHook;
		private MissionContext context;
		private PuzzleModel model;

		private void Update() {
		}

		private void GoOutOfPlace() {
			isInPlace = false;
		}

		private void GoBackToPlace() {
			isInPlace = true;
		}

		/// <summary>
		/// Rebuilds from the cols field rather than the model's column count; needs ApplyModel to
		/// have created the builder first.
		/// </summary>
		public void onSplitClick(){
			PBuilder.BuildPieces (texture, mat, tablePanel, cols, PuzzleHighLightHook);
			FireShuffle ();
		}

		private Vector2 initialTouch1;
		private Vector2 initialTouch2;
		private int numberOfPiecesInPlace = 0;
		
		private IEnumerator shuffleCoroutine;

		/// <summary>
		/// Stops any pending shuffle so only the latest runs; a split click during the two-second
		/// wait restarts the wait.
		/// </summary>
		private void FireShuffle() {
			if (this.shuffleCoroutine != null) {
				StopCoroutine (shuffleCoroutine);
			}
			shuffleCoroutine = Shuffle ();
			StartCoroutine (shuffleCoroutine);
		}

		private IEnumerator Shuffle() {
			bus.Publish ("cmd://freeze-gun/freeze");
			yield return new WaitForSeconds (2);
			PBuilder.ShufflePieces (true);
		}

		public void ApplyModel(object data, MissionContext context) {
			// A cast that throws InvalidCastException if data is not a PuzzleModel.
			this.model = (PuzzleModel)data;
			this.context = context;
			this.ApplyModelWithPuzzleModel (model, this.context);
		}

		private void ApplyModelWithPuzzleModel (PuzzleModel model, MissionContext context) {
			this.piecesCount = model.pieces_count;
			this.numberOfPiecesInPlace = 0;
			if (this.zoomHelper == null) {
				this.zoomHelper = new ZoomHelper (this.tablePanel, 1.0f, 4.0f, mainCamera, 0.001f);
			}
			if (PBuilder == null) {
				PBuilder = new PuzzleBuilder ();
			}
			
			this.texture = model.image_url_sprite.texture;
			// Set before BuildPieces, which passes the stored callback to each new piece.
			PBuilder.SetPuzzleCompletedCallBack (new PuzzleBuilder.CompletedCallback (OnPuzzleCompleted));
			this.PBuilder.BuildPieces (this.texture, this.mat, this.tablePanel, model.column_count, this.PuzzleHighLightHook);
			bus.Publish ("cmd://audio-sfx/play", "sfx://puzzle-game/breaking-pieces");
			this.FireShuffle ();
		}

		public void OnPuzzleCompleted() {
			this.context.AnswerAndNext (true);
		}

		[Subscribe("cmd://puzzle-game/piece-shuffle-end")]
		public void OnPieceShuffleEnd() {
			// Reset by each ApplyModel; counts pieces whose animated move has ended.
			this.numberOfPiecesInPlace++;
			if (this.numberOfPiecesInPlace >= this.piecesCount) {
				this.bus.Publish("cmd://freeze-gun/unfreeze");
			}
		}
	}
}
