/*
 * Keeps the child's grade in sync with the profile API. A user change stores the child and marks a
 * fetch as needed. GetProfile then loads the profile once and publishes the fetch event, which
 * GradeSelectionController uses to request grades by index. Selecting a grade POSTs its id, then
 * updates the local user and publishes the changed and fetch events. UpdateContentIfGradeChanged
 * re-reads the profile and acts only when the server grade differs.
 */
using UnityEngine;
using Fenremex.Core.i18n;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using SimpleJson;
using System;

using Fenremex.App.Login;
using Fenremex.App.User;


namespace Fenremex.App.ProfileChild
{
	[Singleton]
	public class GradeSelectionManager
    {
        private const string API_LINK = "/v1/profile";

        private Bus bus;
        private IApiService apiService;

        private ScreenHUD screenHUD;

        public ProfileChildModel model { get; private set; }
        private SmartLogger logger = SmartLogger.GetLogger<GradeSelectionManager>();


        private ChildUser _user;
        /// <summary>
        /// Set by a user change or a server-side grade change, and cleared by GetProfile, so
        /// repeated GetProfile calls make only one request.
        /// </summary>
        private bool needFetch = false;
        private int currentGradeId;

        [Inject]
        private IUserManager userManager;
		[Inject]
		public GradeSelectionManager(Bus bus, Babel babel, ILoginManager loginManager,
			[Inject("SafestOAuth2")] IApiService apiService)
		{
			this.bus = bus;
			this.apiService = apiService;
			this.model = new ProfileChildModel ();

			this.bus.Register (this);

        }


		[Subscribe("model://current/user/changed")]
		public void WhenUserChanged(BaseUser user)
		{
			// The as-cast yields null for any user that is not a ChildUser. needFetch is still
			// set, but currentGradeId keeps its previous value.
			this._user = user as ChildUser;
			needFetch = true;
            if (this._user != null)
            {
                currentGradeId = this._user.grade_id;
            }
		}


		public void GetProfile () {
            if (!needFetch)
            {
                return;
            }

            needFetch = false;

			apiService.GET(API_LINK, this.PrepareModel);
		}

		private void PrepareModel(JsonObject res)
		{
			this.model = SimpleJSON.DeserializeObject<ProfileChildModel>(res);

            logger.Debug("Grades Fetched!");

            bus.Publish("model://grade-selection/fetch", this._user);
		}
      
        public GradeSelectionItemModel GetPrevGrade(int gradeId)
        {
            // With grades whose ids are 3, 4 and 5, gradeId 4 gives index 1 and returns the grade
            // with id 3. gradeId 3 gives index 0, so prevId is -1 and the result is null.
            var currentId = GetCurrentGradeIdIndexInJsonArray(gradeId);
            var prevId = currentId - 1;

            if (prevId >= 0)
            {
                return this.model.profile.grades[prevId];
            }
            else
            {
                return null;
            }
        }

        public GradeSelectionItemModel GetCurrentGrade(int gradeId)
        {
            var currentId = GetCurrentGradeIdIndexInJsonArray(gradeId);
            return this.model.profile.grades[currentId];
        }

        public GradeSelectionItemModel GetNextGrade(int gradeId)
        {
            var currentId = GetCurrentGradeIdIndexInJsonArray(gradeId);
            var nextId = currentId + 1;

			// With three grades and a current index of 2, next index 3 is past the end and yields
			// null.
			if (nextId < this.model.profile.grades.Length) {
				return this.model.profile.grades [nextId];
			} else {
				return null;
			}
        }

        private int GetCurrentGradeIdIndexInJsonArray(int gradeId)
        {
            // Ids are compared through their string forms, so equal numbers match. FindIndex
            // returns -1 when no grade has that id.
            return Array.FindIndex(this.model.profile.grades, item => string.Equals(item.id.ToString(), gradeId.ToString()));
        }


        [Subscribe("cmd://grade-selection/select")]
        public void PostSelectionToAPI(GradeSelectionItemModel itemModel)
        {
			logger.Debug ("Posting new grade to Api. new grade={0}", itemModel.grade);
			var formData = new WWWForm();
			formData.AddField("grade", itemModel.id);

            // The callback updates the local user first, so listeners to both events see the new
            // grade id and label.
            apiService.POST(model.actions.set_profile.href, formData, (jsonObj) => {

                logger.Debug("Completed grade change");
				UpdateUserDetails (itemModel.id, itemModel.grade);

				bus.Publish("cmd://current/user/grade/changed", _user);
				// Republishing the fetch event redraws the selector around the new grade using the
				// profile already held, without another GET.
				bus.Publish ("model://grade-selection/fetch", this._user);
			});
        }

        //invoked by an external system to find out if the player has a new grade
        public void UpdateContentIfGradeChanged ()
        {
            apiService.GET(API_LINK, this.GetCurrentGradeId);
        }

        private void UpdateUserDetails(int gradeId, string gradeStr)
        {
            _user.grade = gradeStr;
            _user.grade_id = gradeId;
            currentGradeId = gradeId;
            userManager.UpdateUser(_user);
        }

        private void GetCurrentGradeId(JsonObject res)
        {
            // This local model shadows the field, so the stored profile and its grade list are
            // left unchanged here.
            var model = SimpleJSON.DeserializeObject<ProfileChildModel>(res);

			// A differing grade updates the user and sets needFetch, so the next GetProfile
			// reloads the grade list. It then publishes the refresh command.
			if (model.profile.grade_id != currentGradeId) {
				needFetch = true;
				UpdateUserDetails (model.profile.grade_id, model.profile.grade);
                bus.Publish("cmd://refresh/grade/changed");
            }

        }
			

	}
}
