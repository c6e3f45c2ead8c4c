/*
 * Handles the start screen of the bubble question. AfterAwake hides it and sets the translated
 * hint about lives. ApplyModel points the continue button at the start-game command that
 * BubblePopperQuestionManager.StartGame subscribes to, keeps the question and shows the screen.
 * The question text itself is set at the end of that frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Fenremex.Core.IOC;
using Fenremex.App.QuestionType_Choice;
using Fenremex.App.Config;
using Fenremex.App.Mission;
using Fenremex.App.Builder;
using Fenremex.Core.i18n;
using Fenremex.App.UI;
using Fenremex.App.Arcade;

namespace Fenremex.App.QuestionType_ExtremeMultiSelect{
public class BubblePopperStartScreenManager: MonoBehaviourV2 {
    
    [InjectComponent("question")]
    private FenremexText questionText;

    [InjectComponent("continue")]
    private ActionButton continueButton;
    
    [InjectComponent("liveText")]
    private Text liveText;

    public Color amountColor;

    [Inject]
    private Babel babel;

    ContentModel question;


    protected override void AfterAwake()
    {
        gameObject.SetActive(false);
        liveText.text = babel.GetText("You're allowed 2 mistakes. Good luck!");
        liveText.alignment = TextAnchor.MiddleLeft;
        liveText.color = amountColor;
    }

    /// <summary>
    /// The text is set after the end of the frame and reads the question field at that point, so a
    /// second ApplyModel in the same frame decides what is shown.
    /// </summary>
    private IEnumerator EndFrame()
    {
        yield return new WaitForEndOfFrame();
        questionText.text = question.text;
        questionText.paragraphCreator.SetAlignment(TextAnchor.MiddleCenter);
    }

    public void ApplyModel(ContentModel question){

        continueButton.ApplyModel(new ButtonModel
        {
            text = babel.GetText("Start"),
            command = "cmd://extreme-multiselect/start-game",
        });

        this.question = question;
        gameObject.SetActive(true);

        StartCoroutine(EndFrame());
    }

}
}
