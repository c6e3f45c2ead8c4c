/*
 * Gives the scanner's current object an id only when it has no text: it keeps the running id, or
 * takes a new one after a separator, and returns whether it assigned one.
 */
using IParagraphTypeStrategy = Fenremex.App.UI.Paragraph.IParagraphTypeStrategy;
using ParagraphScanner = Fenremex.App.UI.Paragraph.ParagraphScanner;

namespace Fenremex.App.UI.Paragraph
{
    public class PStrategyDragItem : IParagraphTypeStrategy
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
