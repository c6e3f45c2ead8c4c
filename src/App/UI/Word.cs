/*
 * One parsed word or separator with the style flags active where WordParser found it. The
 * constructor takes underline, then italic, then bold.
 */
namespace Fenremex.App.UI
{
    public class Word
    {
        public bool isUnderline = false;
        public bool isBold = false;
        public bool isItalic = false;
        public string text;

        public Word(string text, bool isUnderline, bool isItalic, bool isBold)
        {
            this.text = text;
            this.isUnderline = isUnderline;
            this.isBold = isBold;
            this.isItalic = isItalic;
        }
    }
}
