/*
 * Demo harness for the three-way-question game. It logs in with fixed credentials as soon as the
 * login manager reports an update. After awake it builds a LaneChooserModel with no coin token, no
 * stats, no skipping and a sample feedback question. It then publishes the model on
 * lane-chooser/shadow and applies it to the proxy screen with no mission context.
 */
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.UI;
using Fenremex.Core.i18n;

using Fenremex.Core.TDD;
using Fenremex.App.Login;
using Fenremex.App.Magic;
using Fenremex.App.Mission;

using System;
using System.Collections;
using Fenremex.App.ThreeWayQ;


namespace Fenremex.App.ThreeWayQ
{
public class ux_ThreeWayQ : MonoBehaviourV2
{

    [InjectComponent("proxy")]
    private ThreeWayQProxyScreen proxy;
    [Inject]
    LoginManager loginManager;
	
	[ZeroQ.Subscribe("model://login-manager/updated")]
	public void LoginManagerReady()
	{
        loginManager.LoginUser("demo_learner", "password");
	}

    protected override void AfterAwake()
    {
        StartCoroutine(ApplyModel());
    }

    System.Collections.IEnumerator ApplyModel()
    {
        // Yields so that the model is built at least one frame after AfterAwake returns.
        yield return new UnityEngine.WaitForSeconds(0);
        var model = new LaneChooserModel();
        model.lane_chooser_coins_token = string.Empty;
        model.lane_chooser_collect_stats = false;
        model.lane_chooser_skip_allowed = false;
        model.will_lane_chooser = true;
        var feedbackModel = new ThreeWayQFeedbackModel();
        feedbackModel.left_button = "absolutely";
        feedbackModel.right_button = "sure";
        feedbackModel.question = "Are you awesome?";
        // A non-empty question means VeilAndButtonManager shows feedback when Continue is clicked.
        model.lane_chooser_feedback = feedbackModel;
        bus.Publish("cmd://lane-chooser/shadow", model);
        // The context is null here.
        proxy.ApplyModel(model, null);
    }
}
}
