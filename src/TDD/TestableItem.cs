/*
 * Holds test-data assets: test cases carrying raw JSON, a set of user avatar models, and a test
 * case list that can be filled from an external JSON file. Each ScriptableObject builds a lookup
 * dictionary in OnEnable and answers queries from it. The avatar lookup returns null when an entry
 * is missing, while the test case lookup throws.
 */
using SimpleJson;
using System;
using System.Linq;
using System.IO;
using UnityEngine;

using Fenremex.Core;
using System.Collections.Generic;

namespace Fenremex.TDD{

    [Serializable]
    public class TestableItem
    {
        public string title;

        [TextArea(5, 100)]
        public string jsonData;

        public JsonObject data
        {
            get
            {
                // Parses jsonData on every read, so each access returns a new object.
                return SimpleJSON.DeserializeObject<JsonObject>(jsonData);
            }
        }
    }

    [CreateAssetMenu(fileName = "AvatarData", menuName = "TestData/Avatar", order = 103)]
    public class UserAvatarModelSet : ScriptableObject
    {
        public Fenremex.App.User.UserAvatarModel[] avatarItems;

        Dictionary<string, Fenremex.App.User.UserAvatarModel> _items;

        void OnEnable()
        {
            if (avatarItems != null) {
                // Keyed by avatar_url, so NameToAvatarItem expects a URL; duplicate URLs make
                // ToDictionary throw.
                _items = avatarItems.ToDictionary(x=> x.avatar_url);
            }
        }

        public App.User.UserAvatarModel NameToAvatarItem(string name){
            if (_items == null || !_items.ContainsKey(name))
                return null;
            return _items[name];
        }
    }

    [CreateAssetMenu(fileName = "TestData", menuName = "TestData/Test case", order = 104)]
    public class TestableItemList : ScriptableObject, IParsedFromExternalFile
    {
        public string title;

        public TestableItem[] testCases;
        Dictionary<string, TestableItem> _testCases;

        bool IParsedFromExternalFile.ParseFromExternalFile(string path)
        {
            List<TestableItem> testCases = new List<TestableItem>();
            string backupFileContent;

            using (StreamReader readerFile = new StreamReader(path))
            {
                backupFileContent = readerFile.ReadToEnd();
            }

            JsonObject oWholeFile = (JsonObject)SimpleJSON.DeserializeObject(backupFileContent);

            // A file lacking either key is rejected with a warning and false, leaving the asset
            // unchanged.
            if (!oWholeFile.ContainsKey("title") || !oWholeFile.ContainsKey("test_cases"))
            {
                Debug.LogWarning("The JSON at path: " + path +
                                 " is not of type TestableItemList. The conversion was aborted");
                return false;
            }

            this.title = oWholeFile["title"].ToString();

            // An array gives one item per element, with each element's data re-serialized to text.
            // Any other type becomes a single item whose title names that type and whose data
            // holds the raw value.
            if (oWholeFile["test_cases"].GetType() == typeof(JsonArray)){

                JsonArray oDataList = (JsonArray)oWholeFile["test_cases"];

                foreach (JsonObject aModel in oDataList)
                {
                    var item = new TestableItem() { 
                        title = aModel["title"].ToString(),
                        jsonData = SimpleJSON.SerializeObject(aModel["data"])
                    };

                    testCases.Add(item);
                }
            }
            else{
                var item = new TestableItem() { 
                    title = "result['test_cases'] returned the type of " + oWholeFile["test_cases"].GetType().ToString() +
                                 "Which is not handled by the parser. Make sure the type defaults to SimpleJson.JsonArray",
                    jsonData = SimpleJSON.SerializeObject(oWholeFile["test_cases"])
                };
                testCases.Add(item);
            }

            // Replaces the whole array; the title lookup is rebuilt only in OnEnable.
            this.testCases = testCases.ToArray();
            return true;
        }

        bool IParsedFromExternalFile.UpdateFromExternalFile(string path)
        {
            return ((IParsedFromExternalFile)this).ParseFromExternalFile(path);
        }

        void OnEnable()
        {
            _testCases = new Dictionary<string, TestableItem>();

            if (testCases != null){
                // Duplicate titles make ToDictionary throw; with no cases the lookup stays empty.
                _testCases = testCases.ToDictionary(i => i.title);
            }
        }

        public TestableItem TitleToItem(string title){
            // Throws KeyNotFoundException for an unknown title.
            return _testCases[title];
        }
    }
}
