/*
 * Declares a signup that takes parent and child form data and keeps the child form data.
 */
namespace Fenremex.App.IAP
{
    public interface ISignupAccountManager
    {
        void Signup(ParentAccountFormData parentFormData, ChildAccountFormData childFormData);
        ChildAccountFormData ChildFormData { get; set; }
    }
}
