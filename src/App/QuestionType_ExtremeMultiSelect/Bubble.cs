/*
 * A rising answer bubble. ApplyModel fills the content, picks round or square art, randomises the
 * motion and gives an upward impulse, and FixedUpdate then adds a sideways sine force while the
 * bubble wiggles. Each frame, the bubble's position is converted to units. At unit height 1 it
 * releases its spawn index once, and above maxUnit+2 it repools and destroys itself. A first tap
 * answers, pops and recolours it, and a wrong bubble also drops under gravity.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Fenremex.App.QuestionType_Choice;
using Fenremex.Core.Math;

namespace Fenremex.App.QuestionType_ExtremeMultiSelect
{
  public class Bubble : MonoBehaviourV2, IPointerDownHandler
  {
    public BubbleModel model;
    /// <summary>
    /// Spawn index sent with clear-occupier.
    /// </summary>
    private int occupiedIndex;

    private RectTransform myRect;
    private Rigidbody2D rigid;
    private BoxCollider2D boxCollider;
    /// <summary>
    /// Set in OnDestroy so that DestroyBubble never calls Destroy twice.
    /// </summary>
    private bool _isBubbleDestroyed=false;

    /// <summary>
    /// Makes sure clear-occupier is published once, from whichever of Update or OnPointerDown comes
    /// first.
    /// </summary>
    private bool clearedMyOccupier = false;

    /// <summary>
    /// The same child is injected twice, once as its BubbleContent and once as its Transform.
    /// </summary>
    [InjectComponent("content")]
    private BubbleContent answerContent;
    
    [InjectComponent("content")]
    private Transform answerTransform;

    [Inject]
    private BubblePopperUnitManager bUnits;

    public GameObject roundBubbleForeground;
    public GameObject roundBubbleBackground;
    public GameObject squareBubbleForeground;
    public GameObject squareBubbleBackground;
    public Animator animator;
    bool wiggling;
    bool answered;

    public float oscStartPos;
    public float riseY;
    public float wiggleForce = 5f;
    public float wiggleHertz = 2f;

    public BubbleContent getContent()
    {
      return answerContent;
    }

    public void InitializePhysics()
    {
      // riseY is an impulse between 3 and 6, and oscStartPos is a sine phase between 0 and 1.
      // wiggleHertz adds up to 0.5 to its current value, so each call raises it further. The
      // integer Range(4, 7) gives 4, 5 or 6, so wiggleForce ends up between -6 and -4 or between 4
      // and 6.
      riseY = Random.Range(3f, 6f);
      oscStartPos = Random.value;
      wiggleHertz += Random.value * 0.5f;
      int direction = (Random.value >= 0.5f) ? -1 : 1;
      wiggleForce = direction * Random.Range(4, 7);
    }

    public void ApplyModel(BubbleModel model, int occupiedIndex){
        _isBubbleDestroyed = false;
        // These components are cached here and then used by Update, FixedUpdate and OnPointerDown.
        myRect = GetComponent<RectTransform>();
        rigid = GetComponent<Rigidbody2D>();
        boxCollider = GetComponent<BoxCollider2D>();
        this.model = model;
        this.occupiedIndex = occupiedIndex;
        answerContent.ApplyModel(this.model.model);
        answerContent.Appear();
        float randomRotation = Random.Range(-5.0f, 5.0f);
        answerTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, randomRotation));

        roundBubbleForeground.SetActive(model.isRoundBubble);
        roundBubbleBackground.SetActive(model.isRoundBubble);
        squareBubbleForeground.SetActive(!model.isRoundBubble);
        squareBubbleBackground.SetActive(!model.isRoundBubble);
        // The content's own background is shown only for square bubbles.
        answerContent.background.SetActive(!model.isRoundBubble);

        wiggling = true;
        InitializePhysics();
        rigid.AddForce(new Vector2(0, riseY), ForceMode2D.Impulse);

    }

    void FixedUpdate()
    {
      if (wiggling)
      {
        // For example, with wiggleHertz 2.2, phase 0.3 and force -5, the push is
        // sin(t*2.2+0.3)*-5, which swings between -5 and 5 at every physics step.
        float xforce = Mathf.Sin(Time.time * wiggleHertz + oscStartPos) * wiggleForce;
        rigid.AddForce(new Vector2(xforce, 0));
      }
    }

    void Update(){
        UnitVec2 unitPosition = bUnits.CanvasToUnits(myRect.anchoredPosition);
        if(unitPosition.y >= 1 && clearedMyOccupier == false)
        {
          bus.Publish("cmd://extreme-multiselect/clear-occupier", occupiedIndex);
          clearedMyOccupier = true;
        }
        // Above maxUnit+2 the bubble is off the top, so its active count is returned to the model
        // before destruction.
        if(bUnits.CanvasToUnits(myRect.anchoredPosition).y >= bUnits.maxUnit+2){
        RepoolBubble();
        }
    }

    public void RepoolBubble(){
        model.RepoolBubble();
        DestroyBubble();
    }

    public void DestroyBubble(){
      if (!_isBubbleDestroyed)
      {
        Destroy(gameObject);
      }
    }

    public void OnDestroy()
    {
      _isBubbleDestroyed = true;
    }

    public void OnPointerDown(PointerEventData eventData){
        // Only the first tap counts. Later taps are ignored.
        if (answered == false)
        {
          answered = true;
          if (clearedMyOccupier == false)
          {
            bus.Publish("cmd://extreme-multiselect/clear-occupier", occupiedIndex);
            clearedMyOccupier = true;
          }
          model.UserAnswered();
          bus.Publish("cmd://extreme-multiselect/answer", model);
          wiggling = false;
          animator.SetTrigger("Pop");
          if(model.is_correct){
              answerContent.SetAnsweredCorrect();
          }else {
              answerContent.SetAnsweredWrong();
              // A wrong bubble falls under gravity with its collider off, so it passes through
              // other bubbles.
              rigid.gravityScale = 1;
              boxCollider.enabled = false;
          }
        }
    }


  }
}
