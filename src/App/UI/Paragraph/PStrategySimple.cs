/*
 * Always increments the scanner's shared counter and assigns that new id to the current object,
 * then reports it handled.
 */
using IParagraphTypeStrategy = Fenremex.App.UI.Paragraph.IParagraphTypeStrategy;
using ParagraphScanner = Fenremex.App.UI.Paragraph.ParagraphScanner;

namespace Fenremex.App.UI.Paragraph
{
    public class PStrategySimple : IParagraphTypeStrategy
    {
        public bool SetPartOfWordId(ParagraphScanner scanner)
        {
            scanner.current.PartOfWordId = scanner.partOfWordId += 1;
            return true;
        }
    }
}
