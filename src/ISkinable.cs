/*
 * Declares how a component applies a skin model and enables it.
 */
using Fenremex.App.UI;

public interface ISkinable
{
    void ApplySkin(SkinModel skin, bool enabled);
}
