/*
 * Text settings that TextCustomizer copies at Start onto the Text of this object or its
 * descendants. The min and max sizes apply only with best fit on.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.UI 
{
    
    public class TextData : MonoBehaviour
    {
        public TextAnchor alignment;
        public int fontSize = 14;
        public HorizontalWrapMode horizontalOverflow = HorizontalWrapMode.Overflow; // Wrap or Overflow
        public VerticalWrapMode verticalOverflow;   // Truncate or Overflow
        public Color color = Color.black;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize;
        public int resizeTextMaxSize;
    }
}
