/*
 * Builds the top test menu. Scene paths from the "scenes" array in the first test case's JSON
 * become scene names, one button each. A button records its scene as the persistent object's
 * current scene and loads it, and TestController takes over there.
 */
using UnityEngine;
using Fenremex.Core.Files;
using SimpleJson;
using System.Collections.Generic;
using System.Linq;
using Foundation.Parsers;
using Foundation.Tasks;
using UnityEngine.UI;
using Fenremex.App.UI;
using UnityEngine.SceneManagement;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.IOC;

namespace Fenremex.TDD.UX {
    public class ux_AddingAll : MonoBehaviourV2 {

        public TestableItemList sceneFile;

        List<string> scenes;

        //magic tag
        [InjectComponent("list")]
        ListBuilder _list = null;

        /// <summary>
        /// Reads only testCases[0], whose jsonData must be an object with a "scenes" array.
        /// </summary>
        static List<string> DeserializeScenePathsFromJSON(TestableItemList sceneFile) {

            var paths = new List<string>();
            var json = sceneFile.testCases[0].jsonData;
            var jsonObject = SimpleJSON.DeserializeObject(json) as JsonObject;
            var scenes = jsonObject["scenes"] as JsonArray;

            foreach (var scene in scenes) {
                paths.Add(scene.ToString());
            }

            return paths;
        }

        /// <summary>
        /// Keeps the text after the last '/' and drops the last six characters, the ".unity"
        /// extension, so "Assets/Scenes/ux_test.unity" becomes "ux_test". A path without '/' is
        /// kept whole because LastIndexOf returns -1.
        /// </summary>
        private List<string> DeserializeSceneNamesFromJSON() {
            var scenes = DeserializeScenePathsFromJSON(sceneFile).Select(
                    x => (x.Substring(x.LastIndexOf('/') + 1))).ToList();

            // take off the .unity extension
            scenes = scenes.Select(
                    x => (x.Substring(0, (x.Length - 6)))).ToList();
            return scenes;
        }

        void Start() {
            scenes = DeserializeSceneNamesFromJSON();

            foreach (var scene in scenes) {

                var maxt = new ButtonWithOptionalIconModel();
                maxt.text = scene;
                var widget = _list.Resolve<ButtonWithOptionalIcon>();
                widget.ApplyModel(maxt);

                string _scene = scene;

                widget.GetComponent<GenericButton>().onClick.AddListener(() => {
                    // Setting currentSceneName before loading lets TestController in that scene
                    // reload it for each case.
                    RevertPersistentObject.revertPersistentObject.currentSceneName = _scene;
                    SceneManager.LoadScene(_scene);
                });
            }
        }
    }
}
