/*
 * Renders one subject row of the child report: grade, subject name, icon and three statistics with
 * localized unit words. AfterAwake colors the grade and name from their skins and gathers the six
 * detail labels. ApplyModel can then recolor those labels in one loop. The subjects list calls
 * ApplyModel per row, after the manager has attached the downloaded icon sprite to the model.
 */
using UnityEngine;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;

using UnityEngine.UI;
using Fenremex.Core.i18n;

using Fenremex.App.User;
using Fenremex.App.UI;

using Fenremex.App.ParentHome.Reporting.Models.LiteModels;

namespace Fenremex.App.ParentHome.Reporting
{
	public class ChildReportSubjectItem : MonoBehaviourV2 
	{
		[Inject] private Babel babel;

		[InjectComponent("grade")]private Text grade;
		[InjectComponent("subjectName")]private Text subjectName;
		public Image avatar;

		[InjectComponent("minutesVal")]private Text minutesVal;

		[InjectComponent("minutesLiteral")]private Text minutesLiteral;
		[InjectComponent("itemsVal")]private Text itemsVal;
		[InjectComponent("itemsLiteral")]private Text itemsLiteral;
		[InjectComponent("correctVal")]private Text correctVal;
		[InjectComponent("correctLiteral")]private Text correctLiteral;

		public SkinModel subjectSkin;
		public SkinModel gradeSkin;
		private Text[] details;


		protected override void AfterAwake ()
		{
			grade.color = gradeSkin.button_text;
			subjectName.color  = subjectSkin.button_text;


			// Pairs of value and unit labels for minutes, items and percent; the recolor loop in
			// ApplyModel walks all six.
			details = new Text[]{ minutesVal, minutesLiteral, itemsVal, itemsLiteral, correctVal, correctLiteral };
		}

		public void ApplyModel(ChildReportSubjectLiteModel model) 
		{
			grade.text = model.education_class_name;
			grade.alignment = TextAnchor.MiddleCenter;
			grade.verticalOverflow = VerticalWrapMode.Overflow;
			subjectName.text = model.subject_name;

			avatar.sprite = model.icon_url_sprite;


			string EMPTY_SPACE= " ";

			minutesVal.text = model.minutes_played_value.ToString();
			minutesLiteral.text = EMPTY_SPACE + babel.GetText("minutes");
			itemsVal.text = model.items_practiced_value.ToString();
			itemsLiteral.text = EMPTY_SPACE + babel.GetText("items");
			correctVal.text = model.percentage_correct_value.ToString();
			// For a percentage of 85, correctVal shows "85" and this label shows "%", a space and
			// the translated word for correct.
			correctLiteral.text = "%" + EMPTY_SPACE + babel.GetText("correct");


			for (int i = 0; i < details.Length; i++) {
				details [i].color = subjectSkin.button_text;
			}
		}

	}
}
