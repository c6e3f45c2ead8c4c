/*
 * Text and hex color string that ux_textParagraph_Phone applies.
 */
namespace Fenremex.App.UI
{
    public class TextModel
    {
        public string text;
        public string color;
    }
}
