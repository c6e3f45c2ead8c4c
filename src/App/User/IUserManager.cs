/*
 * Declares the store of app users: it holds the logged-in user, finds users by locale or id, and
 * creates, updates, deletes and prepares avatars for users. A guest for the current locale is
 * looked up separately from the locale list.
 */
using System;
using System.Collections.Generic;

namespace Fenremex.App.User
{
    public interface IUserManager
    {
        BaseUser LoggedinUser { get; }

        void SetLoginUser(BaseUser user);

        void RemoveLoggedinUser();

        List<BaseUser> GetUsersByCurrentLocale();

        BaseUser GetUserById(string userId);

        /// <summary>
        /// Membership defaults to null and the guest flag to false, so a caller creating a regular
        /// user can pass only the two responses.
        /// </summary>
        BaseUser CreateUser(SimpleJson.JsonObject meResp,
                            SimpleJson.JsonObject tokenResp,
                            SimpleJson.JsonObject membership = null,
                            bool is_guest_user = false);
        /// <summary>
        /// One overload takes a fresh account response and the other takes only the user object.
        /// </summary>
        void UpdateUser(BaseUser user, SimpleJson.JsonObject meResp);
        void UpdateUser(BaseUser user);
        void PrepareAvatar(BaseUser user, Action onComplete);
        List<BaseUser> DeleteUser(BaseUser user);
        BaseUser GetGuestByCurrentLocale();
    }
}
