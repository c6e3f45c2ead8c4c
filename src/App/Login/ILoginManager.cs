/*
 * Declares login by credentials, by a stored user or as a guest, plus listing users for the
 * current locale and deleting one.
 */
using System.Collections.Generic;
using Fenremex.App.User;

namespace Fenremex.App.Login
{
    public interface ILoginManager
    {
        void LoginUser(string username, string password);
        void LoginUser(BaseUser user);
        void LoginGuestUser();
        List<BaseUser> GetUsersByCurrentLocale();
        List<BaseUser> DeleteUser(Fenremex.App.User.BaseUser user);
    }
}
