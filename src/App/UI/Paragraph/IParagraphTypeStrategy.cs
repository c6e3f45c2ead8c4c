namespace Fenremex.App.UI.Paragraph
{
    // an interface for different text types.
    public interface IParagraphTypeStrategy
    {
        /// <summary>
        /// Returns whether this text type claimed the scanner's current position as part of a word.
        /// </summary>
        bool SetPartOfWordId(ParagraphScanner scanner);
    }
}
