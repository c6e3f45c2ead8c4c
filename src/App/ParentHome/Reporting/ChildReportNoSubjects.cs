/*
 * When a child report model arrives and there are no subjects, this fills the empty-state panel.
 * It plays the icon animation and shows a localized message. If there is no next week, it also
 * offers a button that opens a goal link in the browser. ApplyModel keeps the model so the click
 * handler can read that link later.
 */
using UnityEngine;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;
using Fenremex.Core.Unity;
using UnityEngine.UI;
using Fenremex.App.ParentHome.Reporting.Models;
using Fenremex.Core.i18n;
using Fenremex.App.UI;

namespace Fenremex.App.ParentHome.Reporting
{
    public class ChildReportNoSubjects : MonoBehaviourV2
    {

        [InjectComponent("noSubject")]
        private Text noSubject;

        /// <summary>
        /// Set only at the end of ApplyModel, and OnClickSetGoalOnWeb reads its goal link, so a
        /// click depends on a model having arrived first.
        /// </summary>
        private ChildReportModel model;

        [Inject]
        private Babel babel;

        [InjectComponent("setGoalOnWeb")] private LabelButton setGoalOnWeb;

        public Animator animatorNoSubjectIcon;


        [Subscribe("model://parent-home/child-report/model-ready")]
        public void ApplyModel(ChildReportModel model)

        {

            animatorNoSubjectIcon.enabled = true;
            animatorNoSubjectIcon.Play("ParentHome_ChildReport_NoSubjectAnim");


            noSubject.text = babel.GetText("No subjects played this week");
            noSubject.alignment = TextAnchor.MiddleCenter;

            //If there are no future weeks data, we offer the alternative to set goals on web
            setGoalOnWeb.gameObject.SetActive(!model.linksModels.next_week_details.IsValidHref);


            // The command string matches the Subscribe on OnClickSetGoalOnWeb, so a press routes
            // back to this component through the bus.
            setGoalOnWeb.ApplyModel(new ButtonModel()
            {

                command = "cmd://parent-home/child-report/set-goal-on-web",
                text = babel.GetText("Set goal in web account")
            });


            TextData textData = setGoalOnWeb.GetComponent<TextData>();

            textData.resizeTextForBestFit = true;
            textData.horizontalOverflow = HorizontalWrapMode.Wrap;
            textData.alignment = TextAnchor.MiddleCenter;
            // Best fit lets the label scale between sizes 40 and 60 on wrapped lines, so longer
            // translations still fit inside the button.
            textData.resizeTextMinSize = 40;
            textData.resizeTextMaxSize = 60;

            this.model = model;

        }


        [Subscribe("cmd://parent-home/child-report/set-goal-on-web")]
        public void OnClickSetGoalOnWeb()
        {
            Application.OpenURL(model.linksModels.goal_on_web_link.href);
        }
    }
}
