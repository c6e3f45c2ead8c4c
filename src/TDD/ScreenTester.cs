/*
 * Loads a list of test users from the test-data service and lets a tester step through them.
 * AfterAwake builds the request URL and starts the load. OnTestUsers parses the reply, spawns the
 * navigator prefab under this object and wires it up. Each case the navigator shows then resets
 * the current user through the user module mock.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Controls;
using Fenremex.Core.Network;

using Fenremex.Core.Modelize;
using Fenremex.TheApp;
using Fenremex.TheApp.Login;
using Fenremex.TheApp.Login.Modals;

using Fenremex.App.User;
using Fenremex.App.ZoomableChat.Models;
using Fenremex.App.Login;

using System.Collections.Generic;

using UnityEngine;

using SimpleJson;

namespace Fenremex.TDD
{
    public class ScreenTester : MonoBehaviourV2
    {
        public string TestUsersURL;

        IUserModuleMock userModuleMock;

        protected override void AfterAwake()
        {
            var config = graph.Get<Fenremex.Core.i18n.ILocaleConfiguration>();

            // TestUsersURL is appended after the fixed path: for example, base B with TestUsersURL
            // "/login" gives "B/test-users/login".
            var finalURL = string.Format("{0}/test-users{1}", config.URL_TEST_DATA, TestUsersURL);

            userModuleMock = graph.Get<IUserModuleMock>();
            
            JsonAssetWrapper wrapper = new JsonAssetWrapper();
            wrapper.Init( finalURL, null, null, "TestUsers", 
                new JsonResponse(OnTestUsers));
            wrapper.Load();
        }

        void OnTestUsers(JsonAssetWrapper wrapper){

            var loginManager = graph.Get<ILoginManager>();

            JsonObject result = wrapper.JsonResObj;

            List<TestNode> testNodes = new List<TestNode>();

            // The reply must hold a test_users array whose items each carry a title and a data
            // object shaped like TestUserModel.
            JsonArray tusers = (JsonArray)result["test_users"];

            for (int i = 0; i < tusers.Count; i++){

                JsonObject tuser = (JsonObject)tusers[i];

                JsonObject tuserData = (JsonObject)tuser["data"];

                var model = SimpleJSON.DeserializeObject<TestUserModel>(tuserData);
                TestNode node = new TestNode{ 
                    title = (string)tuser["title"],
                    model = model
                };

                testNodes.Add(node);
            }

            var prefab = Resources.Load<GameObject>("prefab_TDD_Case_Navigator");
            var go = Instantiate(prefab);
            var rt = go.GetComponent<RectTransform>();
            rt.SetParent(this.transform, false);
            var navigator = rt.GetComponent<TestCaseNavigator>();

            // ApplyModel shows the first case at once, so the first test user is applied as soon
            // as the list arrives.
            navigator.ApplyModel(testNodes, (modelObj)=>{
                var model = modelObj as TestUserModel;
                userModuleMock.ResetUser(model);
            });
        }
    }
}
