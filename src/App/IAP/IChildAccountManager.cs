/*
 * Declares account actions for a child: setting the parent id, then creating or renewing the
 * child.
 */
namespace Fenremex.App.IAP
{
    public interface IChildAccountManager
    {
        void SetParentId(string parentId);

        void CreateChild(IAP.ChildAccountFormData childData);
        void RenewChild(IAP.ChildAccountFormData childData);
    }
}
