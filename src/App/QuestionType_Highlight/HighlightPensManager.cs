/*
 * Builds the row of colour swatches for a highlight question and sets the check button's command.
 * Every pen model gets a swatch. Swatches whose colour name no answer uses are then dropped and
 * the rest are sorted. The remaining swatches are laid out using each one's preferred width and
 * height.
 */
using System.Collections.Generic;
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.App.UI;
using System.Linq;
using Fenremex.App.UI.Paragraph;
using System;

namespace Fenremex.App.QuestionType_Highlight
{
	public class HighlightPensManager : MonoBehaviourV2
	{
		[InjectComponent ("PensBuilder")]
		private ListBuilder pensBuilder;
		[InjectComponent ("CheckButton")]
		private ActionButtonIcon checkButton;
		public FastContextualParagraphCreator paragraphCreator;
		[HideInInspector]
		public List<HighlightPen> pens;
		/// <summary>
		/// Ranks colour names for display order; names not listed sort after these.
		/// </summary>
		private Dictionary<string,int> colorSorter = new Dictionary<string, int> ()
		{
			{ "orange", 0 },
			{ "yellow", 1 },
		};

		public void ApplyModel (PenModel[] penModels, HighlightAnswerModel[] answers)
		{
			
			pens = new List<HighlightPen> ();
			pensBuilder.RemoveAll ();
			paragraphCreator.Clean ();
			for (int i = 0; i < penModels.Length; i++) {
				HighlightPen pen = pensBuilder.Resolve<HighlightPen> ();
				pen.ApplyModel (penModels [i]);
				pens.Add (pen);
			}

			FilterPens (pens, answers);

			paragraphCreator.AddRangeParagraphObject(pens.ConvertAll<ParagraphObjectWithDimension>((p)=> {
				return new ParagraphObjectWithDimension(p,p.gameObject,new Vector2(p.layoutElement.preferredWidth,p.layoutElement.preferredHeight));
			}).ToList(),true);

            checkButton.ApplyModel(new UI.ButtonModel()
            {
                command = "cmd://highlight-question/check-question"
            });
        }

		private void FilterPens (List<HighlightPen> pens, HighlightAnswerModel[] answers)
		{
			// A pen survives only if some answer's expected colour equals its color_name exactly.
			List<string> answersColorsStrings = answers.ToList ().Select ((a)=>a.color).ToList();
			
            pens.RemoveAll ((p) => !answersColorsStrings.Contains (p.model.color_name));

            pens.Sort(PenColorSorter);

		}

        private int PenColorSorter(HighlightPen p1,HighlightPen p2)
        {
            string pen1Color = p1.model.color_name;
            string pen2Color = p2.model.color_name;

            int p1Order = colorSorter.ContainsKey(pen1Color) ? colorSorter[pen1Color] : int.MaxValue;
            // Unlisted colours rank int.MaxValue and compare equal, so yellow (1) sorts before
            // red, while red ties with blue. List.Sort is unstable, so tied pens keep no
            // guaranteed order.
            int p2Order = colorSorter.ContainsKey(pen2Color) ? colorSorter[pen2Color] : int.MaxValue;

            return p1Order.CompareTo(p2Order);
        }
    }
}
