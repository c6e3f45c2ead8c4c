/*
 * Hands a choice question's answers to the panel move holder, has it build the scrolling panels,
 * and exposes those panels as ICatapultTarget along with the display camera.
 */
using System.Collections.Generic;
using System.Linq;
using Fenremex.App.Bridges;
using Fenremex.App.QuestionType_Choice;
using UnityEngine;

namespace Fenremex.App.Catapult
{
	public class PanelsDisplayTypeController : MonoBehaviour, ICatapultDisplayType
	{
		private List<ICatapultTarget> _iTargets;

		public GameObject panelContainer;
		public Camera myCamera;
		public CatapultPanelMoveHolder catapultPanelMoveHolder;

		public List<ICatapultTarget> Targets
		{
			get
			{
				// The list is cached once it is non-empty and rebuilt while it is empty. Reading
				// Targets before BuildAllPanels therefore does not lock in an empty list.
				if (_iTargets == null || _iTargets.Count == 0)
				{
					_iTargets = catapultPanelMoveHolder.GetCatapultTargets().Cast<ICatapultTarget>().ToList();
				}

				return _iTargets;
			}
		}

		public Camera GetCamera()
		{
			return myCamera;
		}

		public void ApplyModel(ChoiceQuestionModel model)
		{
			//build all panels with the given models
			for (var index = 0; index < model.answers.Length; index++)
			{
				var answer = model.answers[index];
				catapultPanelMoveHolder.AddOriginalPanel(answer);
			}

			// All answers must be added before building, because the panel count and the answer
			// cycle both use the full list.
			catapultPanelMoveHolder.BuildAllPanels();
		}
	}
}
