/*
 * Component tester for the calculator screen, loading its test cases from the calculator
 * question-type URL. It passes each AdaptiveMathCalculatorModel straight to the screen's typed
 * ApplyModel, so no MissionContext is stored.
 */
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.UI;
using Fenremex.Core.i18n;
using Fenremex.Core.TDD;
using Fenremex.App.Calculator;
using Fenremex.App.Mission;
using Fenremex.Core.Builder;


namespace Fenremex.TDD
{
public class ux_AdaptiveMathCalculator : ComponentTester<AdaptiveMathCalculatorModel>
{

	protected override string TestCaseURL {
		get { return "/mission/question-type/calculator"; }
	}

	[InjectComponent("screen")]
	AdaptiveMathCalculatorScreen screen;

	void ApplyModel(AdaptiveMathCalculatorModel model)
	{
		screen.ApplyModel(model);
	}
	
}



}
