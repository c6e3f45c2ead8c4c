/*
 * Handles only objects without text: such an object shares the running part-of-word id, unless the
 * previous text was a separator, which bumps the counter first. Returns false for text objects.
 */
using IParagraphTypeStrategy = Fenremex.App.UI.Paragraph.IParagraphTypeStrategy;
using ParagraphScanner = Fenremex.App.UI.Paragraph.ParagraphScanner;

namespace Fenremex.App.UI.Paragraph
{
    public class PStrategyDropItem : IParagraphTypeStrategy
    {
        public bool SetPartOfWordId(ParagraphScanner scanner)
        {
            if (scanner.currentText == null)
            {
                if (!scanner.isPrevTextSeperator)
                    scanner.current.PartOfWordId = scanner.partOfWordId;
                else
                    scanner.current.PartOfWordId = scanner.partOfWordId += 1;

                return true;
            }

            return false;
        }
    }
}
