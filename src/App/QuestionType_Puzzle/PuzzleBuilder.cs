/*
 * Cuts one texture into a grid of pieces on a UI panel, then scatters them. BuildPieces clears
 * earlier pieces and creates one quad per grid cell, drawn through a CanvasRenderer. Each quad
 * gets two UV channels: its texture area and one of nine border cells. The quads are laid out
 * overlapping and stored row by row in PiecesList, and each piece is then linked to its neighbours
 * and given the completion callback. ShufflePieces shuffles that list, sends half the pieces to
 * rows along the table's lower edge and the rest along its upper edge. SetPuzzleCompletedCallBack
 * must run before BuildPieces for the pieces to receive the callback.
 */
using Fenremex.Core;
using Fenremex.Core.Logging;
using System.Collections.Generic;
using UnityEngine;  
using UnityEngine.UI;

namespace Fenremex.App.QuestionType_Puzzle {
		
	public class PuzzleBuilder {

		/// <summary>
		/// Fraction of a cell added on each side of a piece's texture area, so each piece samples
		/// past its own cell into its neighbours' area.
		/// </summary>
		private readonly float JIGSAW_BORDER_RATIO = 0.182f;
		/// <summary>
		/// Fraction trimmed from each side of the layout step so placed pieces overlap; the step is
		/// 1 - 2 * 0.133455 ≈ 73.3% of a piece.
		/// </summary>
		private readonly float JIGSAW_BORDER_RATIO2 = 0.133455f;
		private readonly float L = 0.333f;
		
		private int cols;
		/// <summary>
		/// Never assigned here, so rows always equal cols in BuildPieces.
		/// </summary>
		private float aspect = 1f;
		private Texture2D texture;
		public Material mat;
		private SmartLogger logger =  SmartLogger.GetLogger<PuzzleBuilder>();
		public RectTransform tablePanel;

		/// <summary>
		/// Null until the first CleanPieces; after a build it holds pieces at index j * cols + i,
		/// and this same list instance is handed to every piece.
		/// </summary>
		private List<PuzzleItem> PiecesList;

		private CompletedCallback OnPuzzleCompleted;

		public delegate void CompletedCallback ();
		/// <summary>
		/// Creates the list on first use; otherwise hides and destroys every piece and empties the
		/// list. Deactivating first hides a piece at once, since Destroy only takes effect at the
		/// end of the frame.
		/// </summary>
		public void CleanPieces(){
			if (PiecesList == null) {
				PiecesList = new List<PuzzleItem> ();
			} else {
				foreach (PuzzleItem item in PiecesList) {
					item.gameObject.SetActive (false);
					GameObject.Destroy (item.gameObject);
				}
				PiecesList.Clear ();
			}
		}

		public List<PuzzleItem> GetPieces() {
			return PiecesList;
		}

		public void SetPuzzleCompletedCallBack(CompletedCallback onPuzzleCompleted) {
			OnPuzzleCompleted = onPuzzleCompleted;
		}

		/// <summary>
		/// Builds a columns × columns grid under parent; with columns 3, each cell spans 1/3 of the
		/// texture, each piece is scaled to 1080 / 3 = 360 units, and 9 pieces are made.
		/// </summary>
		public void BuildPieces(Texture2D _texture, Material material, RectTransform parent, int columns, GameObject PuzzleHighLightHook) {
			this.cols = columns;
			CleanPieces ();
			
			logger.Debug ("BuildPieces PiecesList size: {0}", PiecesList.Count);

			this.texture = _texture;
			this.mat = material;
			this.tablePanel = parent;

			int rows = Mathf.RoundToInt(cols * aspect);
			float uiMeshSize = 1080;
			float uiScaleUnit = (float)1 / cols;
			float meshScaleUnit = (float)1 / rows;
			float scaleFactorX = uiScaleUnit * uiMeshSize;
			float scaleFactorY = meshScaleUnit * uiMeshSize;
			Vector3 posMeshes = Vector3.zero;

			// First piece position inside a 1080-unit square, shifted by the border ratios; with
			// 360-unit pieces: 180 - 540 + 360 * 0.182 * 2 - 360 * 0.182 / 2 = -261.72. The same
			// value starts y.
			posMeshes.x = ((float)scaleFactorX/2) - (uiMeshSize/2) + (scaleFactorX * JIGSAW_BORDER_RATIO * (cols - 1)) - (scaleFactorX * JIGSAW_BORDER_RATIO / 2);

			posMeshes.y = posMeshes.x;
			float origXDisplacement = posMeshes.x;

			for (int j = 0; j < rows; j++) {
				for (int i = 0; i < cols; i++) {

					// Set Up game object with mesh;
					GameObject quad = GameObject.CreatePrimitive (PrimitiveType.Quad);
					quad.name = "quad_" + j + "_"+ i;
					
					var renderer = quad.AddComponent<CanvasRenderer> ();
					
					var piece = quad.AddComponent<PuzzleItem>();
					piece.tableRect = parent;

					var puzzlePieceRect = quad.AddComponent<RectTransform> ();
					var imagePiece = quad.AddComponent<UnityEngine.UI.GraphicRaycaster> ();

					var highlightObject = GameObject.Instantiate<GameObject>(PuzzleHighLightHook);
					highlightObject.transform.SetParent(quad.transform, false);


					// The quad is drawn by its CanvasRenderer, so the MeshRenderer goes; the
					// MeshFilter stays because its mesh is read below.
					GameObject.Destroy (quad.GetComponent<MeshRenderer> ());
					// The quad has no parent yet, so this world position equals its local
					// position, and SetParent with worldPositionStays false keeps that value
					// relative to tablePanel.
					puzzlePieceRect.position = posMeshes;
					puzzlePieceRect.sizeDelta = new Vector2 (1, 1); 

					renderer.SetMaterial (mat, texture);

					puzzlePieceRect.SetParent (tablePanel, false);

					Mesh mesh = quad.GetComponent<MeshFilter> ().mesh;

					// Set Mesh UVs
					float inset = uiScaleUnit * JIGSAW_BORDER_RATIO;
					// Corners 0 and 2 get the cell's low v, 3 and 1 its high v, each widened by
					// inset; with columns 3, inset ≈ 0.0607, so cell i = 0 spans u from about
					// -0.0607 to 0.394, beyond the texture at grid edges.
					Vector2[] uvs = mesh.uv; 
					uvs[0] = new Vector2(i * uiScaleUnit - inset, j * meshScaleUnit - inset);
					uvs[3] = new Vector2(i * uiScaleUnit - inset, (j+1) * meshScaleUnit + inset);
					uvs[1] = new Vector2((i+1) * uiScaleUnit + inset, (j+1) * meshScaleUnit + inset);
					uvs[2] = new Vector2((i+1) * uiScaleUnit + inset, j * meshScaleUnit - inset);
					mesh.uv = uvs; 

					// The second channel picks a 3×3 cell by grid position: last row, first row,
					// first or last column, or interior. Tests run in order so corners match
					// before edges; a single-column grid gives its one piece InitTile1.
					Vector2[] uvs2 = new Vector2[4];
					if (j == rows - 1 && i == 0) {
						InitTile1 (uvs2);
					} else if (j == rows - 1 && i < cols - 1) {
						InitTile2 (uvs2); 
					} else if (j == rows - 1 && i == cols - 1) {
						InitTile3 (uvs2);
					} else if (i == 0 && j != 0) {
						InitTile4 (uvs2);
					} else if (i == cols - 1 && j != 0) {
						InitTile6 (uvs2);
					} else if (i == 0 && j == 0) {
						InitTile7(uvs2);
					} else if (j == 0 && i < cols - 1) {
						InitTile8(uvs2);
					} else if (j == 0 && i == cols - 1) {
						InitTile9(uvs2);
					} else {
						InitTile5(uvs2);
					}
					mesh.uv2 = uvs2;

					renderer.SetMesh (mesh);
					
					// Set Mesh Size
					puzzlePieceRect.localScale = new Vector3 (scaleFactorX, scaleFactorY, 1);
					// Steps less than a full piece so pieces overlap: 360 - 360 * 0.133455 * 2 ≈
					// 263.9.
					posMeshes.x += (scaleFactorX - (scaleFactorX * JIGSAW_BORDER_RATIO2 * 2)) ;
					
					PiecesList.Add(quad.GetComponent<PuzzleItem> ());

				}
				posMeshes.y += (scaleFactorY - (scaleFactorY * JIGSAW_BORDER_RATIO2 * 2)) ;
				posMeshes.x = origXDisplacement;
			}

			// Runs only once every piece exists, because InitSiblings reads neighbours by index
			// and records their current, solved-layout offsets.
			for (var itemIdx = 0; itemIdx < PiecesList.Count; itemIdx++) {
				PiecesList [itemIdx].InitSiblings (itemIdx, cols, PiecesList);
				PiecesList [itemIdx].SetPuzzleCompletedCallback (OnPuzzleCompleted);
			}
		}

		/// <summary>
		/// Each InitTile fills the same corner order as the main UVs with one cell of the 3×3
		/// layout, here u 0 to L and v 2L to 1.
		/// </summary>
		public void InitTile1(Vector2[] uvs2) {
			//bottom left
			uvs2[0] = new Vector2(0, L * 2);
			uvs2[3] = new Vector2(0, 1);
			uvs2[1] = new Vector2(L * 1, 1);
			uvs2[2] = new Vector2(L *1, L*2);
		}

		public void InitTile2(Vector2[] uvs2) {
			//bottom center
			uvs2[0] = new Vector2(L * 1, L * 2);
			uvs2[3] = new Vector2(L * 1, 1);
			uvs2[1] = new Vector2(L * 2, 1);
			uvs2[2] = new Vector2(L * 2, L * 2);
		}
		
		public void InitTile3(Vector2[] uvs2) {
			//bottom right
			uvs2[0] = new Vector2 (L * 2, L *2);
			uvs2[3] = new Vector2 (L * 2, 1);
			uvs2[1] = new Vector2 (1, 1);
			uvs2[2] = new Vector2 (1, L * 2);
		}

		public void InitTile5(Vector2[] uvs2) {
			//center no. 2
			uvs2[0] = new Vector2 (L * 1, L*1) ;
			uvs2[3] = new Vector2 (L * 1, L*2) ;
			uvs2[1] = new Vector2 (L *2, L*2);
			uvs2[2] = new Vector2 (L *2, L * 1.0f);
		}

		public void InitTile6(Vector2[] uvs2) {
			//right center
			uvs2[0] = new Vector2 (L * 2,  L);
			uvs2[3] = new Vector2 (L * 2, L *2);
			uvs2[1] = new Vector2 (1, L * 2);
			uvs2[2] = new Vector2 (1, L *1);
		}
		
		public void InitTile4(Vector2[] uvs2) {
			//left center
			uvs2[0] = new Vector2 (0, L);
			uvs2[3] = new Vector2 (0, L * 2);
			uvs2[1] = new Vector2 (L * 1, 1 * L * 2);
			uvs2[2] = new Vector2 (L * 1, L*1);
		}
		
		public void InitTile7(Vector2[] uvs2) {
			//top left
			uvs2[0] = new Vector2 (0,0);
			uvs2[3] = new Vector2 (0, L * 1);
			uvs2[1] = new Vector2 (L * 1, L);
			uvs2[2] = new Vector2 (L * 1, 0);
		}
		
		public void InitTile8(Vector2[] uvs2) {
			//top center
			uvs2[0] = new Vector2 (L * 1, 0);
			uvs2[3] = new Vector2 (L * 1, L*1);
			uvs2[1] = new Vector2 (L * 2, L*1);
			uvs2[2] = new Vector2 (L * 2, 0);
		}
		
		public void InitTile9(Vector2[] uvs2) {
			//top right
			uvs2[0] = new Vector2 (L * 2,0);
			uvs2[3] = new Vector2 (L * 2, 1.0f * L);
			uvs2[1] = new Vector2 (1, 1.0f * L);
			uvs2[2] = new Vector2 (1, 0);
		}

		/// <summary>
		/// Needs at least one built piece: piece 0's scale is the piece size used for spacing. With
		/// 9 pieces, 9 / 2 = 4 go to the lower rows and 5 to the upper rows. When animated, pieces
		/// only get a destination and move in their own Update; otherwise they jump there.
		/// </summary>
		public void ShufflePieces(bool animated){
			Rect tableRect = tablePanel.rect;
			RectTransform master = PiecesList [0].MyRectTransform;
			
			logger.Debug (" ShufflePieces table rect:" + tableRect);
			Shuffle.KnuthShuffle<PuzzleItem> (PiecesList);
			List<Vector2> destinations;
			int halfnumberpieces = PiecesList.Count / 2;
			int otherhalf = PiecesList.Count - halfnumberpieces;


			destinations = BuildDestinationsArrayBottom (tableRect, master.localScale.x, halfnumberpieces);
			for(var i = 0; i < destinations.Count; i++){
				if (!animated) {
					PiecesList[i].MyRectTransform.localPosition = destinations[i];
				} else {
					PiecesList [i].SetAnimatedDestination (destinations [i]);
				}
			}

			destinations = BuildDestinationsArrayTop (tableRect, master.localScale.x, otherhalf);
			for(var i = 0; i < destinations.Count; i++){
				if (!animated) {
					PiecesList[i+halfnumberpieces].MyRectTransform.localPosition = destinations[i];
				} else {
					PiecesList [i+halfnumberpieces].SetAnimatedDestination (destinations [i]);
				}
			}
		}

		private List<Vector2> BuildDestinationsArrayBottom(Rect table_rect, float piece_size, int numberofpieces) {
			Vector2 top_point = new Vector2 (table_rect.x, table_rect.y);
			List<Vector2> pieces_destination = new List<Vector2> ();
			int curr_col = 0;
			int curr_row = 0;
			// Max space for last piece row and col
			float mag = (table_rect.width - (piece_size * cols)) / cols;

			
			// Fills cols spots per row from the rect's x, y corner, rows growing in +y, each at a
			// cell centre plus a random offset of -10 to 19 (integer Random.Range excludes its
			// maximum). mag shares leftover width as a per-column gap: width 1500, piece 360, 3
			// columns gives 140.
			for (var i = 0; i < numberofpieces; i++) {
				float offsetx = UnityEngine.Random.Range (-10, 20); 
				float offsety = UnityEngine.Random.Range (-10, 20);
				float xdis = top_point.x + (curr_col * piece_size) + (piece_size / 2) + offsetx + (curr_col * mag);
				float ydis = top_point.y + (curr_row * piece_size) + (piece_size / 2) + offsety + (curr_row * mag);
				pieces_destination.Add (new Vector2 (xdis, ydis));
				curr_col++;
				if (curr_col >= cols) {
					curr_col = 0;
					curr_row++;
				}
			}
			return pieces_destination;
		}

		/// <summary>
		/// Mirrors the lower layout: starts a piece size below the rect's top edge and moves each
		/// row down, so the first row's centres sit half a piece below that edge.
		/// </summary>
		private List<Vector2> BuildDestinationsArrayTop(Rect table_rect, float piece_size, int numberofpieces) {
			Vector2 top_point = new Vector2 (table_rect.x, table_rect.y + table_rect.height - piece_size);
			List<Vector2> pieces_destination = new List<Vector2> ();
			int curr_col = 0;
			int curr_row = 0;
			float mag = (table_rect.width - (piece_size * cols)) / cols;
			// Max space for last piece row and col

			
			for (var i = 0; i < numberofpieces; i++) {
				float offsetx = UnityEngine.Random.Range (-10, 20); 
				float offsety = UnityEngine.Random.Range (-10, 20);
				float xdis = top_point.x + (curr_col * piece_size) + (piece_size / 2) + offsetx + (curr_col * mag);
				float ydis = top_point.y - (curr_row * piece_size) + (piece_size / 2) + offsety - (curr_row * mag);
				pieces_destination.Add (new Vector2 (xdis, ydis));
				curr_col++;
				if (curr_col >= cols) {
					curr_col = 0;
					curr_row++;
				}
			}
			return pieces_destination;
		}
	}
}
