/*
 * At Start, copies font size, alignment, overflow modes, color and best-fit settings from the
 * nearest TextData on this object or an ancestor onto this object's Text. Without a TextData,
 * nothing changes.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Fenremex.App.UI
{
    public class TextCustomizer : MonoBehaviour
    {
        void Start()
        {
            var textData = gameObject.GetComponentInParent<TextData>();
            if (textData != null)
            {
                var text = gameObject.GetComponent<Text>();
                text.fontSize = textData.fontSize;
                text.alignment = textData.alignment;
                text.horizontalOverflow = textData.horizontalOverflow;
                text.verticalOverflow = textData.verticalOverflow;
                text.color = textData.color;
                text.resizeTextForBestFit = textData.resizeTextForBestFit;
                // Min and max sizes are copied only with best fit on; otherwise the Text keeps its
                // own.
                if (textData.resizeTextForBestFit)
                {
                    text.resizeTextMinSize = textData.resizeTextMinSize;
                    text.resizeTextMaxSize = textData.resizeTextMaxSize;
                }
            }
        }
    }
}
