/*
 * Renders a string as Unity Text objects laid out by the required FastContextualParagraphCreator.
 * Assigning text clears the creator and rebuilds it: plain strings become one RegularTextPrefab
 * instance, while strings with <b> or <u> tags are split by WordParser into words, each with its
 * own prefab, style and underline image. Assigning color forwards it to the creator's
 * RefreshColor, and every Text created afterwards also takes it. AfterAwake seeds the color from
 * startupColor.
 */
using System.Collections.Generic;
using System.Linq;
using Fenremex.App.UI.Paragraph;
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.UI
{
    [RequireComponent(typeof(FastContextualParagraphCreator))]
    public class FenremexText : MonoBehaviourV2
    {
        public FastContextualParagraphCreator paragraphCreator;
        private string _text = string.Empty;
        public GameObject BoldTextPrefab;
        public GameObject NotBoldTextPrefab;
        public GameObject RegularTextPrefab;
        private Color _color;
        public Color startupColor = Color.blue;

        public string text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
                // Every assignment rebuilds the whole panel, even when the value is unchanged.
                RefreshPanel();
            }
        }

        public Color color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
                RefreshColor();
            }
        }

        protected override void AfterAwake()
        {
            base.AfterAwake();

            _color = startupColor;
        }

        private void RefreshColor()
        {
            paragraphCreator.RefreshColor(_color);
        }

        private void RefreshPanel()
        {
            // Cleaning comes before the empty check, so assigning null or empty removes the old
            // objects and shows nothing.
            paragraphCreator.Clean();

            if (string.IsNullOrEmpty(_text)) return;

            // Only <u> and <b> tags, in lower or upper case, select the word path; a string whose
            // only tags are <i> stays on the single-prefab path unparsed.
            if (!_text.Contains("<u>") && !_text.Contains("<b>") && !_text.Contains("<U>") && !_text.Contains("<B>"))
                RegularTextCreation();
            else
                SpecialTextCreation();
        }

        private void RegularTextCreation()
        {
            var txtObj = Instantiate(RegularTextPrefab);
            var text = txtObj.GetComponent<Text>();
            text.color = _color;
            text.text = _text;
            paragraphCreator.AddRangeParagraphObject(new List<ParagraphObject>(){ new ParagraphObjectText(this, text.gameObject, text.GetComponentInChildren<Text>())}, true);
        }

        private void SpecialTextCreation()
        {
            // When no bold tag appears anywhere, every word uses BoldTextPrefab; otherwise only
            // bold words do. Example: "<u>hi</u> you" gives boldOn false, so both words get
            // BoldTextPrefab.
            var boldOn = _text.ToLower().Contains("<b>");
            var parser = new WordParser();
            var words = parser.ParseWord(_text);

            var list = new List<GameObject>();
            foreach (var word in words)
            {
                GameObject obj;
                if (word.isBold || !boldOn)
                    obj = Instantiate(BoldTextPrefab);
                else
                    obj = Instantiate(NotBoldTextPrefab);

                var WordText = obj.GetComponentInChildren<Text>();

                WordText.color = _color;
                WordText.text = word.text;

                // Underline is drawn by tinting the prefab's Image with the text color; words
                // without underline get a transparent Image.
                if (word.isUnderline)
                    obj.GetComponentInChildren<Image>().color = obj.GetComponentInChildren<Text>().color;
                else
                    obj.GetComponentInChildren<Image>().color = Color.clear;

                if (word.isBold)
                {
                    WordText.fontStyle = FontStyle.Bold;
                }

                if (word.isItalic)
                {
                    WordText.fontStyle = FontStyle.Italic;
                }

                // Checked last so that, for a bold italic word, it overwrites the Italic style set
                // just above.
                if (word.isBold && word.isItalic)
                {
                    WordText.fontStyle = FontStyle.BoldAndItalic;
                }
                list.Add(obj);
            }
            // Objects are handed over in parse order, each wrapped together with its Text.
            paragraphCreator.AddRangeParagraphObject(list.Select(obj => new ParagraphObjectText(this, obj.gameObject, obj.GetComponentInChildren<Text>())).ToList(), true);
        }
    }
}
