namespace Fenremex.App.UI.Paragraph
{
    /// <summary>
    /// An interface that exposes a ToParagraphObject method
    /// </summary>
    public interface IParagraphObjectConvertable
    {
        ParagraphObject ToParagraphObject ();
    }
}
