/*
 * Shows the number passed to SetCorrectAmount in a text that AfterAwake styles once: centred,
 * best-fit up to size 120, in textColor.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.App.QuestionType_Choice;

namespace Fenremex.App.QuestionType_ExtremeMultiSelect{
public class BubblePopperSplashAmount : MonoBehaviourV2
{

    public Color textColor;

	[InjectComponent("amount")]
	private Text amountText;
    
	protected override void AfterAwake()
	{
        amountText.resizeTextMaxSize = 120;
        amountText.resizeTextForBestFit = true;
        amountText.alignment = TextAnchor.MiddleCenter;
        amountText.color = textColor;
    }

    public void SetCorrectAmount(int amount)
    {
        amountText.text = amount.ToString();
    }
}
}
