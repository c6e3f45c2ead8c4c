/*
 * Gives the scanner's current object a new part-of-word id by incrementing the shared counter
 * first, and always returns true.
 */
using IParagraphTypeStrategy = Fenremex.App.UI.Paragraph.IParagraphTypeStrategy;
using ParagraphScanner = Fenremex.App.UI.Paragraph.ParagraphScanner;

namespace Fenremex.App.UI.Paragraph
{
    public class PStrategyDragSlot : IParagraphTypeStrategy
    {
        public bool SetPartOfWordId(ParagraphScanner scanner)
        {
            scanner.current.PartOfWordId = scanner.partOfWordId += 1;
            return true;
        }
    }
}
