/*
 * Builds a belt of answer panels and scrolls it from startPoint toward endPoint. AddOriginalPanel
 * is called once per answer to record that answer's panel width. BuildAllPanels then fills the
 * distance by cycling through the answers. Update moves each panel along +z at one unit per
 * second, and any panel past endPoint is moved behind the next panel in the list. StopScrolling
 * freezes the belt.
 */
using System.Collections.Generic;
using Fenremex.App.QuestionType_Choice;
using UnityEngine;

namespace Fenremex.App.Catapult
{
	public class CatapultPanelMoveHolder : MonoBehaviour
	{
		public Transform startPoint;
		public Transform endPoint;
		public GameObject panelTargetPrefab;
		private List<CatapultPanelTargetModel> panelTargetOriginalModels;
		private List<PanelCatapultTarget> targets;
		private List<GameObject> panels;

		/// <summary>
		/// Used both to scale each built panel and to scale the width recorded for each answer.
		/// </summary>
		private Vector3 panelScale = new Vector3(0.8f, 0.8f, 0.8f);

		//move settings
		private bool isMoving;
		private Vector3 panelMoveSpeed = new Vector3(0, 0, 1);
		private float panelMargin = 0.15f;

		//vars
		private float panelTargetBoxColliderSizeX;
		private Vector3 nextPanelPos;
		private PanelCatapultTarget nextPanel;
		private PanelCatapultTarget panelTarget;

		public List<PanelCatapultTarget> GetCatapultTargets()
		{
			return targets;
		}

		public void Awake()
		{
			panelTargetOriginalModels = new List<CatapultPanelTargetModel>();
			targets = new List<PanelCatapultTarget>();
			panels = new List<GameObject>();
			isMoving = true;
		}

		public void AddOriginalPanel(ChoiceAnswerModel answer)
		{
			var target = Instantiate(panelTargetPrefab);
			// The collider width is read from a temporary instance, scaled by panelScale.x, and
			// stored as the answer's spacing width. The temporary instance is destroyed right
			// away.
			var width = target.GetComponent<BoxCollider>().size.x;
			panelTargetOriginalModels.Add(new CatapultPanelTargetModel(width * panelScale.x, answer));
			Destroy(target);
		}

		/// <summary>
		/// The target argument is not used. Only Awake sets isMoving to true, so the belt stays
		/// stopped after this call.
		/// </summary>
		public void StopScrolling(CatapultTarget target)
		{
			isMoving = false;
		}

		public void BuildAllPanels()
		{
			var amountOfPanels = CalculateAllPanelsAmount();

			if (amountOfPanels > 0)
			{
				//calclate all panels and instantiate
				for (int i = 0; i < amountOfPanels; i++)
				{
					// Panels cycle through the answers. With 3 answers, panel 4 uses answer 1.
					var modelIndex = i % panelTargetOriginalModels.Count;
					var model = panelTargetOriginalModels[modelIndex];
					var gameObject = Instantiate(panelTargetPrefab);
					gameObject.transform.SetParent(transform);
					// Panel i sits (width + margin) * i along z from startPoint. Equal widths give
					// even spacing.
					gameObject.transform.position = startPoint.position + new Vector3(0, 0, (model.width + panelMargin) * i);
					gameObject.transform.eulerAngles = new Vector3(0, 90, 0);
					gameObject.transform.localScale = panelScale;
					panels.Add(gameObject);

					var panType = gameObject.GetComponent<PanelCatapultTarget>();
					panType.SetModel(model.answer);

					if (model.answer.model.hasColorInfo)
					{
						panType.SetText();
					}
					else
					{
						panType.SetImage();
					}

					targets.Add(panType);
				}

				//save box collider x for later use
				panelTargetBoxColliderSizeX = panels[0].transform.GetComponent<BoxCollider>().size.x;
			}
		}

		private int CalculateAllPanelsAmount()
		{
			var accumulatedPanelWidth = 0.0f;
			foreach (var then in panelTargetOriginalModels)
			{
				accumulatedPanelWidth += then.width + panelMargin;
			}

			return GetAmountOfFittingPanels(accumulatedPanelWidth);
		}

		/// <summary>
		/// Divides the start-to-end distance by the average width plus margin. Example: distance 10
		/// with two answers of width 1.6 and margin 0.15 gives a sum of 3.5, an average of 1.75,
		/// and floor(10 / 1.75) = 5 panels.
		/// </summary>
		private int GetAmountOfFittingPanels(float accumulatedWidth)
		{
			//calculate how many panels are needed to cover the whole distance from start to end point
			return Mathf.FloorToInt(
				Vector3.Distance(startPoint.position, endPoint.position) / (accumulatedWidth / panelTargetOriginalModels.Count)
			);
		}

		void Update()
		{
			if (isMoving)
			{
				//move panel every frame
				for (int i = 0; i < targets.Count; i++)
				{
					panelTarget = targets[i];

					//move speed
					panelTarget.transform.position +=
						panelMoveSpeed * Time.deltaTime;

					var pos = panelTarget.transform.position;
					// Only world z is compared, which matches panelMoveSpeed moving panels toward
					// +z.
					if (pos.z >= endPoint.position.z)
					{
						//put back your butt
						nextPanel = targets[(i + 1) % targets.Count];
						nextPanelPos = nextPanel.transform.position;
						panelTarget.transform.position =
							new Vector3(nextPanelPos.x,
								nextPanelPos.y,
								nextPanelPos.z - (panelTargetBoxColliderSizeX - panelMargin)
							);
					}
				}
			}
		}
	}

	/// <summary>
	/// Pairs an answer with the scaled panel width measured in AddOriginalPanel.
	/// </summary>
	public class CatapultPanelTargetModel
	{
		public float width;
		public ChoiceAnswerModel answer;

		public CatapultPanelTargetModel(float _width, ChoiceAnswerModel _answer)
		{
			width = _width;
			answer = _answer;
		}
	}
}
