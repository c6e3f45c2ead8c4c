/*
 * Lets a question image be zoomed. A double tap, or two fingers placed on the image, lifts it out
 * of its layout into the injected zoom holder, whose ScrollRect then pans it. While it is lifted,
 * later pinches are passed to a ZoomHelper. A second double tap, or a pinch that leaves it below
 * scale 1, puts it back into its parent. While the image is out of place, freeze commands go out
 * on the bus and the question's scroll view is disabled; returning reverses both. Update does
 * nothing until ApplyModel has created the ZoomHelper. ResizeableImage sets layout heights so a
 * sprite keeps its aspect ratio at the parent's width.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Fenremex.Core;
using Fenremex.Core.Extensions;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using Fenremex.App.Arcade;
using Fenremex.App.BackStack;


namespace Fenremex.App.Question
{
    public class QuestionImage : MonoBehaviourV2, IPointerClickHandler
    {
        [Inject] ITimelineManager timeline;
        [Inject("mainCanvas")] Canvas mainCanvas;
        [Inject("mainCamera")] Camera mainCamera;
        [Inject("go://ImageZoomHolder")] RectTransform zoomHolder;

        private float dragThreshold;
        private ScrollRect scrollZoomHolder;
        private ScrollRect questionScroll;
        private bool isInPlace = true;

        /// <summary>
        /// The initialTouch positions are recorded by GoOutOfPlace when two fingers are down, and
        /// Update measures pinch movement from them.
        /// </summary>
        private Vector2 initialTouch1, initialTouch2, touch1, touch2;
        private ZoomHelper zoomHelper = null;
        private const float MIN_ZOOM = 0.75f;
        private const float MAX_ZOOM = 4f;
        /// <summary>
        /// Tap counting for double-tap detection: clicksCount is the number of taps in the current
        /// pair, and lastClickTime is the time of the pair's first tap.
        /// </summary>
        private int clicksCount = 0;
        private float lastClickTime = 0;
        private const float DOUBLECLICK_MAX_TIME_DIFF = 0.5f;
        private AudioClip audioClip;

        public Image image;
        public LayoutElement layoutElement;
        public LayoutElement parentLayoutElement;
        public ResizeableImage resizeableImage;
        
        /// <summary>
        /// Trace with taps at 0s and 0.3s: the count becomes 1 and then 2 within 0.5s, so the image
        /// toggles. The count is not cleared, so a tap at 0.9s makes it 3, which resets it to 1
        /// with the time 0.9 and starts a new pair. A second tap that comes later than 0.5s
        /// likewise becomes the first tap of a new pair.
        /// </summary>
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            this.clicksCount++;

            // This publishes the clip on every tap, not only on odd ones, whenever a clip is set.
            FireQuestionAudioOnOddClicks();

            if (this.clicksCount == 1)
            {
                lastClickTime = Time.time;
            }
            else
            {
                if (this.clicksCount == 2 && Time.time - lastClickTime < DOUBLECLICK_MAX_TIME_DIFF)
                {
                    if (this.isInPlace)
                    {
                        this.scrollZoomHolder.enabled = false;
                        // Scale 1.2 is above 1, so Update's shrink check does not send the image
                        // straight back.
                        GoOutOfPlace(1.2f);
                    }
                    else
                    {
                        GoBackToPlace();
                    }
                }
                else
                {
                    if (this.clicksCount >= 2)
                    {
                        this.clicksCount = 1;
                        lastClickTime = Time.time;
                    }
                }
            }
        }

        protected override void AfterAwake()
        {
            scrollZoomHolder = this.zoomHolder.GetComponent<ScrollRect>();
        }

        public void ApplyModel(Sprite sprite, ScrollRect questionScroll)
        {
            this.questionScroll = questionScroll;
            // The threshold is twice the EventSystem's SensitivityAdjuster drag threshold, so that
            // component must exist. For example, dragTH 10 gives 20 pixels, and the ZoomHelper
            // factor is 0.32/20 = 0.016.
            this.dragThreshold = EventSystem.current.gameObject.GetComponent <SensitivityAdjuster>().dragTH * 2;
            this.zoomHelper = new ZoomHelper(image.rectTransform, 0.95f, MAX_ZOOM, mainCamera, 0.32f/ dragThreshold);
            // This must come after the ZoomHelper is created, because GoBackToPlace writes to it.
            // Applying a new model always returns the image to its layout.
            GoBackToPlace();
            resizeableImage.ApplyModel(sprite);
        }

        public void ApplyModel(ContentModel imageModel, ScrollRect questionScroll)
        {
            // A model without a clip sets audioClip to null, which turns tap audio off.
            audioClip = imageModel.audio_url_clip;
            ApplyModel(imageModel.image_url_sprite, questionScroll);
        }

        private void FireQuestionAudioOnOddClicks()
        {
            if (audioClip != null)
            {
                bus.Publish("cmd://audio-clip/play", audioClip);
            }
        }

        void Update()
        {
            if (zoomHelper == null)
            {
                return;
            }

            if (Input.touchCount == 2)
            {
                // Panning in the holder is switched off while two fingers are down, so the pinch
                // does not also scroll the image.
                if (scrollZoomHolder.enabled)
                {
                    scrollZoomHolder.enabled = false;
                }

                if (this.isInPlace)
                {
                    if (BothTouchesOnImage())
                    {
                        GoOutOfPlace();
                    }
                }
                else
                {
                    var touch1 = Input.GetTouch(0);
                    var touch2 = Input.GetTouch(1);
                    var t1p = touch1.position;
                    var t2p = touch2.position;

                    // The pinch only applies after either finger moves at least dragThreshold from
                    // its recorded start, so resting fingers do not jitter the zoom.
                    if (Vector2.Distance(t1p, initialTouch1) >= this.dragThreshold || Vector2.Distance(t2p, initialTouch2) >= this.dragThreshold)
                    {
                        zoomHelper.ZoomUnzoomMove();
                    }
                }
            }
            else
            {
                if (!scrollZoomHolder.enabled)
                {
                    scrollZoomHolder.enabled = true;
                }

                // The flag is cleared on every frame that does not have exactly two touches, so it
                // can only stay set across consecutive two-touch frames.
                if(this.zoomHelper.isCenterPivotInitialized)
                {
                    this.zoomHelper.isCenterPivotInitialized = false;
                }

                if (this.isInPlace)
                {
                    return;
                }

                // A pinch that leaves scale below 1 (for example 0.9) returns the image; exactly 1
                // stays out of place.
                if (this.image.transform.localScale.x < 1)
                {
                    GoBackToPlace();
                }
            }
        }

        /// <summary>
        /// Maps each touch into the image rect, divides by the rect size and adds the pivot to get
        /// 0..1 coordinates. With width 200 and pivot 0.5, local x -100 gives 0 (the left edge,
        /// inside), while -120 gives -0.1 (outside).
        /// </summary>
        private bool BothTouchesOnImage()
        {
            var localPoint = Vector2.zero;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(image.rectTransform, Input.GetTouch(0).position, mainCamera, out localPoint);
            localPoint = new Vector2(localPoint.x / image.rectTransform.rect.width, localPoint.y / image.rectTransform.rect.height) + image.rectTransform.pivot;
            if (localPoint.x < 0 || localPoint.x > 1 || localPoint.y < 0 || localPoint.y > 1)
            {
                return false;
            }

            RectTransformUtility.ScreenPointToLocalPointInRectangle(image.rectTransform, Input.GetTouch(1).position, mainCamera, out localPoint);
            localPoint = new Vector2(localPoint.x / image.rectTransform.rect.width, localPoint.y / image.rectTransform.rect.height) + image.rectTransform.pivot;
            if (localPoint.x < 0 || localPoint.x > 1 || localPoint.y < 0 || localPoint.y > 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Undoes GoOutOfPlace: it unfreezes, clears the overlay color, re-enables the question
        /// scroll, reparents at scale 1, detaches the holder's scroll content and lets the layout
        /// place the image again.
        /// </summary>
        void GoBackToPlace()
        {
            bus.Publish("cmd://freeze-gun/unfreeze");
            bus.Publish("cmd://freeze-gun/set-color", Color.clear);

            if (this.questionScroll != null)
            {
                this.questionScroll.enabled = true;
            }

            this.image.transform.SetParent(this.parentLayoutElement.transform);
            this.image.rectTransform.localScale = new Vector3(1, 1, 1);
            this.scrollZoomHolder.content = null;
            this.isInPlace = true;
            this.zoomHelper.isCenterPivotInitialized = false;
            this.layoutElement.ignoreLayout = false;
        }

        /// <summary>
        /// Publishes a freeze with a half-transparent grey color and locks the question scroll. It
        /// then takes the image out of layout so its siblings do not reflow, moves it into the
        /// holder as the last sibling so it draws on top, and makes it the holder's scroll content.
        /// </summary>
        void GoOutOfPlace(float newScale = 1)
        {
            bus.Publish("cmd://freeze-gun/freeze");
            bus.Publish("cmd://freeze-gun/set-color", new Color(0.5f, 0.5f, 0.5f, 0.5f));

            if (this.questionScroll != null)
            {
                this.questionScroll.enabled = false;
            }

            this.isInPlace = false;
            this.layoutElement.ignoreLayout = true;
            this.image.transform.SetParent(zoomHolder.transform);
            this.image.transform.SetAsLastSibling();
            this.scrollZoomHolder.content = this.image.rectTransform;

            // On the double-tap path there may be fewer than two touches, and then the earlier
            // start positions are kept.
            if (Input.touchCount == 2)
            {
                initialTouch1 = Input.GetTouch(0).position;
                initialTouch2 = Input.GetTouch(1).position;
            }

            this.image.transform.localScale = new Vector3(newScale, newScale, 1);
        }
    }


    public class ResizeableImage : MonoBehaviourV2
    {
        [Inject] ITimelineManager timeline;
        public Image image;
        public LayoutElement layoutElement;

        [Tooltip("Do not use if parent layout element height is governed in any other way")]
        public LayoutElement parentLayoutElement;

        /// <summary>
        /// A null sprite collapses both heights to 0 at once; otherwise the height is computed a
        /// frame later.
        /// </summary>
        public void ApplyModel(Sprite sprite)
        {
            this.image.sprite = sprite;
            if (sprite != null)
            {
                StartCoroutine(ApplyModelCoroutine());
            }
            else
            {
                this.layoutElement.preferredHeight = 0;
                if (parentLayoutElement != null)
                {
                    parentLayoutElement.preferredHeight = 0;
                }
            }
        }

        IEnumerator ApplyModelCoroutine()
        {
            // Waiting for the end of the frame gives the parent's layout time to settle, so its
            // sizeDelta width is current.
            yield return new WaitForEndOfFrame();

            float parentWidth;
            if (parentLayoutElement != null)
            {
                parentWidth = parentLayoutElement.GetComponent<RectTransform>().sizeDelta.x;
            }
            else
            {
                parentWidth = transform.parent.GetComponent<RectTransform>().sizeDelta.x;
            }

            var bounds = image.sprite.bounds;
            // The height keeps the sprite's aspect ratio: a parent 600 wide and sprite bounds of
            // 4×3 give 600/4*3 = 450.
            this.layoutElement.preferredHeight = parentWidth / bounds.size.x * bounds.size.y;
            // minHeight is pinned to the preferred height so the layout cannot squeeze the image
            // below its aspect height.
            this.layoutElement.minHeight = this.layoutElement.preferredHeight;

            if (parentLayoutElement != null)
            {
                parentLayoutElement.preferredHeight = this.layoutElement.preferredHeight;
            }
        }
    }
}
