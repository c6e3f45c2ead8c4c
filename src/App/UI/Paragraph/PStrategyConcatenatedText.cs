using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.UI.Paragraph
{
    public class PStrategyConcatenatedText : IParagraphTypeStrategy
    {
        /// <summary>
        /// Always returns true, so it is the final fallback.
        /// </summary>
        public bool SetPartOfWordId(ParagraphScanner scanner)
        {
            // Two adjacent non-separator texts join one word; "he" then "llo" share an id.
            // Anything else, separators included, gets a fresh id.
            if (!TextCompNull(scanner.currentText) && !scanner.isCurrentTextSeperator)
            {
                // scanner is not a seperator (is regular text)
                if (!TextCompNull(scanner.prevText) && !scanner.isPrevTextSeperator)
                {
                    //  If previous is text and not a seperator, concat current text onto prev. text
                    scanner.currentText.PartOfWordId = scanner.prevText.PartOfWordId;
                }
                else
                {
                    // if text is not concat-able, then start a new word id
                    scanner.currentText.PartOfWordId = ++scanner.partOfWordId;
                }
            }
            else
            {
                // Just for assurance
                scanner.current.PartOfWordId = ++scanner.partOfWordId;
            }
            return true;
        }

        bool TextCompNull(ParagraphObjectText obj) { return obj == null || obj.Text == null; }
    }
}
