/*
 * Shows grade choices around the child's current grade once grades are fetched: the previous grade
 * on top, the current one in the center, and the next at the bottom. Each slot pairs an
 * ActionButton with a GenericButton on the same object. A slot with a grade is bound to the select
 * command that GradeSelectionManager handles. The center slot is made non-interactable, so only
 * its neighbours can be picked.
 */
using UnityEngine;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;
using SimpleJson;
using UnityEngine.UI;

using Fenremex.App.User;
using Fenremex.App.UI;


namespace Fenremex.App.ProfileChild
{
	public class GradeSelectionController : MonoBehaviourV2 
	{
        public SkinModel buttonSkin;

        [Inject]
        private GradeSelectionManager manager;

		[InjectComponent ("GradeTop")] private ActionButton btnGradeTop;
		[InjectComponent ("GradeTop")] private GenericButton btnGradeTopGeneric;
		[InjectComponent ("GradeCenter")] private ActionButton btnGradeCenter;
		[InjectComponent ("GradeCenter")] private GenericButton btnGradeCenterGeneric;
		[InjectComponent ("GradeBottom")] private ActionButton btnGradeBottom;
		[InjectComponent ("GradeBottom")] private GenericButton btnGradeBottomGeneric;
		

		[Subscribe ("model://grade-selection/fetch")]
		public void GradesFetched (BaseUser user)
		{

			SetButtonState(btnGradeTop, btnGradeTopGeneric, manager.GetPrevGrade(user.grade_id), true, true);
            SetButtonState(btnGradeCenter, btnGradeCenterGeneric, manager.GetCurrentGrade(user.grade_id), false, false);
			SetButtonState(btnGradeBottom, btnGradeBottomGeneric, manager.GetNextGrade(user.grade_id), true, true);


        }

        /// <summary>
        /// Interactivity is set before the null check, so it also applies to a slot that ends up
        /// hidden. For a child in the first grade of the list, the previous grade is null and the
        /// top slot is hidden.
        /// </summary>
        private void SetButtonState(ActionButton btn, GenericButton btnGeneric, GradeSelectionItemModel itemModel, bool isAlphaToZero, bool isInteractable)
        {
           
            btn.enabled = isInteractable;
            btnGeneric.interactable = isInteractable;

            if (itemModel != null)
            {
                btn.gameObject.SetActive(true);

                btn.ApplyModel(new ButtonModel() {
                    command = "cmd://grade-selection/select",
				    source = itemModel,
                    text = itemModel.grade,
                    skin = buttonSkin
                });
			} else {
				btn.gameObject.SetActive(false);
			}
        }


	}
}
