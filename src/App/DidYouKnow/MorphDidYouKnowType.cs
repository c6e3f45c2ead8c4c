/*
 * Lists the three display variants of a did-you-know screen.
 */
namespace Fenremex.App.DidYouKnow
{
    public enum MorphDidYouKnowType
    {
        DYKDefaultWithoutSkip,
        DYKDefaultWithSkip,
        DYKSkipOnly
    }
}
