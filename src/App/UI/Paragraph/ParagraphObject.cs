/*
 * Wraps a UI GameObject for the paragraph layout with two values. PreferredDimension gives the
 * size the layout uses, and PartOfWordId groups objects that must stay on one line. The subclasses
 * differ only in where the size comes from: the RectTransform's sizeDelta, the Text component's
 * preferred size, or a vector fixed at construction.
 */
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.UI.Paragraph
{
    /// <summary>
    ///  ParagraphObject is used to wrap around an object that is in the Paragraph Creator, to store its preferred dimension and the id of the word it is part of.
    /// </summary>
    public abstract class ParagraphObject
    {
        /// <summary>
        /// srcBehaviour may be null, as for wrappers built from plain GameObjects; the strategy
        /// manager then uses its simple strategy.
        /// </summary>
        public ParagraphObject(MonoBehaviourV2 srcBehaviour, GameObject gameObject)
        {
            this.SrcBehaviour = srcBehaviour;
            this.GameObject = gameObject;
        }
        /// <summary>
        /// The layout sums x into the line width, and y feeds the line height.
        /// </summary>
        public abstract Vector2 PreferredDimension { get; }
        public MonoBehaviourV2 SrcBehaviour;
        public GameObject GameObject { get; private set; }
        public int PartOfWordId { get; set; }
    }
    public class ParagraphObjectGameObject : ParagraphObject
    {
        public RectTransform RectTransform;
        public ParagraphObjectGameObject(MonoBehaviourV2 srcObject, GameObject gameObject) : base(srcObject, gameObject)
        {
            this.RectTransform = gameObject.GetComponent<RectTransform>();
        }
        public override Vector2 PreferredDimension
        {
            get
            {
                // Read on every access, so it reflects the current size of the RectTransform.
                return RectTransform.sizeDelta;
            }
        }
    }
    public class ParagraphObjectText : ParagraphObject
    {
        public Text Text { get; set; }
        public ParagraphObjectText(MonoBehaviourV2 srcObject, GameObject gameObject, Text text) : base(srcObject, gameObject)
        {
            this.Text = text;
        }
        public override Vector2 PreferredDimension
        {
            get
            {
                // Depends on the current text and font, so it changes after a font swap.
                return new Vector2(Text.preferredWidth, Text.preferredHeight);
            }
        }

    }
    /// <summary>
    /// Still a ParagraphObjectText, so it takes part in separator and newline checks, but its size
    /// comes from the RectTransform.
    /// </summary>
    public class ParagraphObjectTextInGameObject : ParagraphObjectText
    {
        public RectTransform RectTransform;
        public ParagraphObjectTextInGameObject(MonoBehaviourV2 srcObject, GameObject gameObject, Text text) : base(srcObject, gameObject, text)
        {
            this.RectTransform = gameObject.GetComponent<RectTransform>();
        }
        public override Vector2 PreferredDimension
        {
            get
            {
                return RectTransform.sizeDelta;
            }
        }

    }
    public class ParagraphObjectTextWithDimension : ParagraphObjectText
    {

        private Vector2 dimension = Vector2.zero;
        public ParagraphObjectTextWithDimension(MonoBehaviourV2 srcObject, GameObject gameObject, Text text, Vector2 dim) : base(srcObject, gameObject, text)
        {
            // Fixed at construction; later size changes of the object are not reflected.
            this.dimension = dim;
        }
        public override Vector2 PreferredDimension
        {
            get
            {
                return dimension;
            }
        }

    }
    public class ParagraphObjectWithDimension : ParagraphObject
    {
        private Vector2 dimension = Vector2.zero;
        public ParagraphObjectWithDimension(MonoBehaviourV2 srcObject, GameObject gameObject, Vector2 dim) : base(srcObject, gameObject)
        {
            this.dimension = dim;
        }
        public override Vector2 PreferredDimension
        {
            get
            {
                return dimension;
            }
        }

    }
}
