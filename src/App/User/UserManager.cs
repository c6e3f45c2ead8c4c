using System;
using System.Collections.Generic;
using System.Linq;
using Fenremex.App.Security;
using Fenremex.Core;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using UnityEngine;

namespace Fenremex.App.User
{
    public class UserManager : IUserManager
    {

        public const string kCurrentUserId = "current_user_id";
        private Bus bus;
        private static SmartLogger logger = SmartLogger.GetLogger<UserManager>();
        private UserLiteManager userLiteManager;
        private IImageDownloader imageDownloader;
        private FenremexLocale _locale;
        private Fenremex.Core.Network.Batch batch;
        private CryptographyManager cryptographyManager;
        /// <summary>
        /// Reset on each locale change, so "updated" is published once per load rather than after
        /// every avatar batch.
        /// </summary>
        private bool ready = false;
        private List<BaseUser> users = new List<BaseUser>();

        [Inject]
        public UserManager(
                Bus bus, UserLiteManager userLiteManager,
                [Inject("AvatarCache")]IImageDownloader imageDownloader,
                CryptographyManager cryptographyManager)
        {
            this.bus = bus;
            this.cryptographyManager = cryptographyManager;
            this.userLiteManager = userLiteManager;
            this.imageDownloader = imageDownloader;
            bus.Register(this);
        }

        /// <summary>
        /// _locale stays null until the first locale message, so reading this before then throws;
        /// the name also serves as the country id in database queries.
        /// </summary>
        public string Locale { get { return _locale.Name; } }

        [Subscribe("model://current/locale")]
        public void OnCurrentLocale(FenremexLocale locale)
        {
            logger.Debug("(Re)Initializing UserManager for {0}", locale);
            Mission.Preprocess.localeName = locale.Name;
            ready = false;
            _locale = locale;
            LoadUsersByCurrentLocaleFromDb();
        }

        public BaseUser LoggedinUser
        {
            get
            {
                // Only users loaded for the current locale are searched, so an id saved under
                // another locale yields null.
                string loggedinUserId = PlayerPrefs.GetString(kCurrentUserId);
                BaseUser loggedinUser = GetUserById(loggedinUserId);
                if (loggedinUser != null) logger.Debug("Loggedin user found {0}", loggedinUserId);
                return loggedinUser;
            }
        }

        public void SetLoginUser(BaseUser user)
        {
            // Only the id is saved; LoggedinUser finds the user only while it is in the in-memory
            // list.
            PlayerPrefs.SetString(kCurrentUserId, user.id);
        }

        public void RemoveLoggedinUser()
        {
            PlayerPrefs.DeleteKey(kCurrentUserId);
        }

        public BaseUser GetUserById(string userId)
        {
            return users.Where(x => x.id == userId).FirstOrDefault();
        }

        public List<BaseUser> GetUsersByCurrentLocale()
        {
            return users.Where(u => u.is_guest_account == false).ToList();
        }

        public BaseUser GetGuestByCurrentLocale()
        {
            return users.Where(u => u.is_guest_account == true).FirstOrDefault();
        }

        public BaseUser CreateUser(SimpleJson.JsonObject meResp, SimpleJson.JsonObject tokenResp, SimpleJson.JsonObject membership = null, bool is_guest_user= false)
        {
            logger.Debug("------------Creating new user");

            // The user is built with the current locale, so it belongs to the list loaded for that
            // locale.
            BaseUser new_user = BaseUser.DeserializeFromJson(meResp, Locale);
            new_user.token = new OAuth2Token(tokenResp);
            new_user.is_guest_account = is_guest_user;

            if (membership != null)
            {
                new_user.membership = new MembershipLite(membership);
            }
            
            logger.Debug("------------ UserName: '{0}', DisplayName: '{1}', UserType: '{2}'", new_user.username, new_user.display_name, new_user.user_type);
            // An existing user is updated in place with CopySelf, so objects already holding it,
            // such as a parent's children list, keep the same instance.
            var user = users.Where(x => x.id == new_user.id).FirstOrDefault();
            if (user == null)
            {
                userLiteManager.Add(new_user.GetUserLite());

                user = new_user;
                users.Add(user);
            }
            else
            {
                user.CopySelf(new_user);
                userLiteManager.Update(user.GetUserLite());
            }

            AfterEffect(user, meResp);
            // Child users are created through this method with a membership and skip the avatar
            // batch; the parent's own call, made without one, runs PrepareAvatars after
            // AfterEffect has added the children, so one batch covers them all.
            if (membership == null)
            {
                PrepareAvatars();
            }
            return user;
        }

        public void UpdateUser(BaseUser user,  SimpleJson.JsonObject meResp)
        {
            BaseUser new_user = BaseUser.DeserializeFromJson(meResp, Locale);
            user.CopySelf(new_user);
            userLiteManager.Update(user.GetUserLite());
            PrepareAvatars(); // Other user's profile has been changed, so we need to get the new sprite.
 
            AfterEffect(user, meResp);
            bus.Publish("model://current/user/data/changed", user); 
        }

        public void UpdateUser(BaseUser user)
        {
            // Saves the user's current fields without parsing a response or fetching avatars.
            userLiteManager.Update(user.GetUserLite());
            bus.Publish("model://current/user/data/changed", user);
        }

        public List<BaseUser> DeleteUser(BaseUser user)
        {
            // The user leaves the database and the list; the returned list holds the remaining
            // non-guest users.
            userLiteManager.Delete(user.GetUserLite());
            users.Remove(user);
            return GetUsersByCurrentLocale();
        }

        private void AfterEffect(BaseUser user, SimpleJson.JsonObject meResp)
        {
            // A child is attached only if its parent is already in the list; a parent creates its
            // children from meResp.
            if (user is ChildUser)
            {
                AddChildToParent((ChildUser) user);
            }
            if (user is ParentUser)
            {
                CreateChildUsers((ParentUser) user, meResp);
            }
        }

        void LoadUsersByCurrentLocaleFromDb()
        {
            var userLites = userLiteManager.QueryByCounty(Locale);

            //Unsecure userLite should be updated
            userLites.Where(x => x.secure == false).ToList().ForEach(y => { userLiteManager.Update(y); });

            users = userLites.Select( x => BaseUser.DeserializeFromUserLite(x)).ToList();
            try
            {
                // One failed decryption wipes the whole UserLite table and the list, so every
                // stored user is dropped, not only the failing one.
                users.ForEach(x => { Decrypt(x); });
            }
            catch (DecryptionException e)
            {
                logger.Error("Error decrypting user data: {0}", e);
                userLiteManager.DeleteAll();
                users.Clear();
            }

            // Children are linked after all users are loaded, so the order of the rows does not
            // matter.
            List<ChildUser> childUsers = users.OfType<ChildUser>().ToList();
            for (int i = 0; i < childUsers.Count; i++)
            {
                AddChildToParent(childUsers[i]);
            }

            // With no users no batch is started, so the completion handler is called directly to
            // still set ready and publish.
            if (users.Count > 0)
            {
                PrepareAvatars();
            }
            else
            {
                //No user available.
                OnAvatarBatchComplete();
            }

            logger.Debug("Total users available: {0}", users.Count);
        }

        private void AddChildToParent(ChildUser user)
        {
            var parentUser = users.OfType<ParentUser>().Where(x => x.id == user.parent_id).FirstOrDefault();
            // The Contains check stops a child from being added twice when the same child is
            // created or updated again.
            if (parentUser != null && !parentUser.children.Contains(user))
            {
                parentUser.children.Add(user);
            }
        }

        private void CreateChildUsers(ParentUser user, SimpleJson.JsonObject meResp)
        {
            // Each entry is expected to carry "user", "token", "membership" and "is_own_child"; a
            // parent with no "children" key gets no children created.
            if (!meResp.ContainsKey("children")) return;
            var childrenJson = (SimpleJson.JsonArray)meResp["children"];

            for (int i = 0; i < childrenJson.Count; i++)
            {
                var childJson = (SimpleJson.JsonObject)childrenJson[i];
                var child = (SimpleJson.JsonObject)childJson["user"];
                var token = (SimpleJson.JsonObject)childJson["token"];
                var membership = (SimpleJson.JsonObject)childJson["membership"];
                // Calling "CreateUser()" because some information are different with parent.
                ChildUser childUser = (ChildUser) CreateUser(child, token, membership);

                childUser.is_own_child = (bool)childJson["is_own_child"];
            }
        }

        /// <summary>
        /// One-off download for a single user's avatar; it does not touch the batch field or the
        /// ready flag.
        /// </summary>
        public void PrepareAvatar(BaseUser user, Action onComplete)
        {
            var batch = new Fenremex.Core.Network.Batch(new string[] { user.avatar_url }, () =>
             {
                 user.avatar_url_sprite = imageDownloader.GetImage(user.avatar_url);
                 onComplete.Invoke();
             });
            imageDownloader.Download(batch);
        }

        void PrepareAvatars()
        {
            string[] avatarsToDownload = users.Select(x => x.avatar_url).ToArray();
            // The field holds the latest batch and is cleared when a batch completes.
            batch = new Batch(avatarsToDownload, OnAvatarBatchComplete);
            imageDownloader.Download(batch);
        }

        void OnAvatarBatchComplete()
        {
            // Sprites are assigned from the cache for every user in the list, not just those from
            // the batch.
            for (int i = 0; i < users.Count; i++)
            {
                var user = users[i];
                user.avatar_url_sprite = imageDownloader.GetImage(user.avatar_url);
            }

            batch = null;

            if (!ready)
            {
                ready = true;
                logger.Debug("UserManager is ready");
                bus.Publish("model://user-manager/updated", true);
            }
        }

        private void Decrypt(BaseUser user)
        {
            // Empty tokens are left as they are, matching Encrypt, which never encrypts an empty
            // token.
            if (!string.IsNullOrEmpty(user.token.access_token))
                user.token.access_token = cryptographyManager.DecryptString(user.token.access_token);
            if (!string.IsNullOrEmpty(user.token.refresh_token))
                user.token.refresh_token = cryptographyManager.DecryptString(user.token.refresh_token);
        }
    }
}
