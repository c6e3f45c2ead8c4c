using System;
using System.Collections.Generic;
using System.Reflection;

using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;

using SimpleJson;

using UnityEngine;

namespace Fenremex.TDD
{
    /// <summary>
    /// Base of the component test scenes. Loads the test cases at URL_TEST_DATA + TestCaseURL,
    /// shaped {"title": .., "test_cases": [{"title": .., "data": {..}}]}, shows the case navigator
    /// and hands every shown case to the subclass's own ApplyModel(T), found by name since
    /// subclasses declare it private.
    /// </summary>
    public abstract class ComponentTester<T> : MonoBehaviourV2 where T : class
    {
        protected abstract string TestCaseURL { get; }

        /// <summary>
        /// Loading starts here, so a subclass that overrides AfterAwake without calling base loads
        /// nothing.
        /// </summary>
        protected override void AfterAwake()
        {
            var config = graph.Get<ILocaleConfiguration>();

            JsonAssetWrapper wrapper = new JsonAssetWrapper();
            wrapper.Init(config.URL_TEST_DATA + TestCaseURL, null, null, TestCaseURL,
                new JsonResponse(OnTestCases));
            wrapper.Load();
        }

        void OnTestCases(JsonAssetWrapper wrapper)
        {
            JsonObject result = wrapper.JsonResObj;
            if (result == null)
            {
                logger.Error("No test cases at {0} (status {1})", TestCaseURL, wrapper.ResponseCode);
                return;
            }

            MethodInfo applyModel = GetType().GetMethod("ApplyModel",
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new Type[] { typeof(T) }, null);
            if (applyModel == null)
            {
                logger.Error("{0} has no ApplyModel({1})", GetType().Name, typeof(T).Name);
                return;
            }

            List<TestNode> testNodes = new List<TestNode>();
            foreach (object item in (JsonArray)result["test_cases"])
            {
                JsonObject testCase = (JsonObject)item;
                testNodes.Add(new TestNode {
                    title = (string)testCase["title"],
                    model = ToModel(testCase["data"])
                });
            }

            var prefab = Resources.Load<GameObject>("prefab_TDD_Case_Navigator");
            var go = Instantiate(prefab);
            var rt = go.GetComponent<RectTransform>();
            rt.SetParent(this.transform, false);
            var navigator = rt.GetComponent<TestCaseNavigator>();

            navigator.ApplyModel(testNodes, (model) => {
                applyModel.Invoke(this, new object[] { model });
            });
        }

        static object ToModel(object data)
        {
            if (typeof(T) == typeof(JsonObject))
            {
                return data;
            }
            return SimpleJSON.DeserializeObject<T>(data);
        }
    }
}
