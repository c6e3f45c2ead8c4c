/*
 * Shows one answer option as either auto-sized text or a sprite, optionally recoloured from the
 * model, and plays the option's audio clip when touched. SetAnsweredCorrect and SetAnsweredWrong
 * fire an animator trigger and recolour the text. GetFontSize reports the size best fit chose,
 * independent of canvas scale, and SetFontSize replaces best fit with a fixed size.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.App.Arcade;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Animator = UnityEngine.Animator;

namespace Fenremex.App.QuestionType_Choice
{
  public class BubbleContent : MonoBehaviourV2, IChoiceAnswerDelegate
  {
    [InjectComponent("text")]
    private Text answerText;

    [Inject("mainCanvas")]
    private Canvas mainCanvas;
    
    public Animator animator;
    public Image image;
    ContentModel model;
    public GameObject feedback;
    public GameObject background;

    public Color colorCorrect;
    public Color colorWrong;

    void IChoiceAnswerDelegate.OnPointerUp()
    {
    }

    void IChoiceAnswerDelegate.OnPointerDown()
    {
    }

    void GenericButton_TouchDown()
    {
      // Touches that arrive before ApplyModel has stored a model publish nothing.
      if (model != null) {
        bus.Publish("cmd://audio-clip/play", model.audio_url_clip);
      }
    }

    public void ApplyModel(ContentModel model)
    {
      this.model = model;
      
      // Text mode starts at size 4 with best fit allowed between 4 and 250, so the text grows to
      // fill its box; lines that still don't fit at size 4 are cut off vertically.
      if (!model.hasImageInfo)
      {
        image.sprite = null;
        answerText.color = Color.black;
        answerText.gameObject.SetActive(true);
        image.gameObject.SetActive(false);
        feedback.gameObject.SetActive(false);
        answerText.alignment = TextAnchor.MiddleCenter;
        answerText.horizontalOverflow = HorizontalWrapMode.Wrap;
        answerText.verticalOverflow = VerticalWrapMode.Truncate;
        answerText.resizeTextForBestFit = true;
        answerText.fontSize = 4;
        answerText.resizeTextMinSize = 4;
        answerText.resizeTextMaxSize = 250;
        answerText.text = model.text;
      }
      else
      {
        image.gameObject.SetActive(true);
        answerText.gameObject.SetActive(false);
        image.sprite = model.image_url_sprite;
        image.color = Color.white;
      }

      // This runs after either branch, so colour info overrides it: the image becomes a tinted
      // block, with no sprite in text mode, and the text takes the foreground colour.
      if (model.hasColorInfo)
      {
        image.gameObject.SetActive(true);
        image.color = model.backgroundColor;
        answerText.color = model.foregroundColor;
      }
    }

    public void WhenClicked(){
        
    }
    
    public void Appear(){
    }
    
    public void SetAnsweredCorrect(){
        animator.SetTrigger("Correct");
        answerText.color = colorCorrect;
    }
    
    public void SetAnsweredWrong(){
        animator.SetTrigger("Wrong");
        answerText.color = colorWrong;
    }

    public void SetAnsweredChecked(){
    }


    /// <summary>
    /// With best fit on, this divides the generator's chosen size by the canvas scale, so 60 at
    /// scale factor 2 gives 30. A hidden text, as in image mode, returns int.MaxValue, which is
    /// never smaller than a real size.
    /// </summary>
    public int GetFontSize()
    {
        if (answerText.resizeTextForBestFit && answerText.IsActive())
        {
            return (int)(answerText.cachedTextGenerator.fontSizeUsedForBestFit / mainCanvas.scaleFactor);
        }
        else if (answerText.IsActive()) {
            return answerText.fontSize;
        }

        return int.MaxValue;
    }

    public void SetFontSize(int size)
    {
        // Best fit must be turned off first, because while it is on, the fixed fontSize is not the
        // size that is rendered.
        answerText.resizeTextForBestFit = false;
        answerText.fontSize = size;
    }

    public void OnPointerExit()
    {
    }

    public void OnPointerEnter()
    {
    }
  }
}
