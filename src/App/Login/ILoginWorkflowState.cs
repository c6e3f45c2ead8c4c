/*
 * Declares callbacks for login workflow start, user change and screen display.
 */
using Fenremex.App.User;

namespace Fenremex.App.Login
{
    public interface ILoginWorkflowState
    {
        void WhenCurrentUserChanged (BaseUser user);
        void ShowSidkScreen ();
        void WorkflowStarted ();
    }
}
