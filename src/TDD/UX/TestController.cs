/*
 * Runs the test cases of the current scene. With no case chosen, it lists the ITestable's level
 * names as buttons. A button stores its index on the persistent object and reloads this scene,
 * which then applies that case. The back target is the start scene while listing and this scene
 * while a case runs, so Escape steps back one level at a time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Fenremex.Core.IOC;
using Fenremex.App.UI;
using Fenremex.Core.IOC.Builder;

namespace Fenremex.TDD.UX {
    public class TestController : MonoBehaviourV2 {

        //magic tag
        [InjectComponent("6c697374")]
        ListBuilder _list = null;

        // Private references
        ITestable testableScript;

        public GameObject testPanel;
        public GameObject buttonsPanel;
        
        public RevertPersistentObject revertPersistenObjectPrefab;

        public string sceneName;
        
        void Start() {

            if (!EnsureCorrectSetup()) {
                return;
            }
            
            // Returns to the start scene by default; the case branch below replaces this with the
            // current scene.
            RevertPersistentObject.revertPersistentObject.sceneToGoBack = RevertPersistentObject.revertPersistentObject.startScene;

            // initialize
            if (RevertPersistentObject.revertPersistentObject.currentTestCase == -1) {
                testPanel.SetActive(false);
                buttonsPanel.SetActive(true);

                for (int i = 0; i < testableScript.levelNames.Count; i++) {
                    ButtonModel model = new ButtonModel();
                    model.text = testableScript.levelNames[i];
                    var button = _list.Resolve<ActionButton>();
                    button.ApplyModel(model);
                    // A per-iteration copy for the lambda; capturing i directly would give every
                    // button the final loop value, levelNames.Count.
                    var _testCaseNumber = i;

                    button.GetComponent<GenericButton>().onClick.AddListener(() => {
                        RevertPersistentObject.revertPersistentObject.currentTestCase = _testCaseNumber;
                        SceneManager.LoadScene(RevertPersistentObject.revertPersistentObject.currentSceneName);
                    });
                }
            }
            else {
                RevertPersistentObject.revertPersistentObject.sceneToGoBack = RevertPersistentObject.revertPersistentObject.currentSceneName;
                testableScript.ApplyTestCase(RevertPersistentObject.revertPersistentObject.currentTestCase);
            }
        }

        /// <summary>
        /// Returns false, leaving the scene idle, when no ITestable resolves, when it has no
        /// levels, or when sceneName is empty. On first entry it also creates the persistent
        /// object.
        /// </summary>
        private bool EnsureCorrectSetup() {

            // Get Scene Script
            try {
                testableScript = graph.Get<ITestable>();
            } catch (IOCException e) {
                logger.Error(e.Message);
                return false;
            }

            // If there are no levels, then we're board.
            if (testableScript.levelNames.Count == 0) {
                return false;
            }

            // make sure we can reference ourselves
            if (string.IsNullOrEmpty(sceneName)) { 
               logger.Info("Scene name not assigned. Exiting.");
                return false;
            }

            if (RevertPersistentObject.revertPersistentObject == null) {
                if (revertPersistenObjectPrefab == null) {
                    logger.Info("revertPersistentObjectPrefab not assigned in " + sceneName);
                    return false;
                }

                // Instantiate runs the copy's Awake, which sets the static instance used on the
                // next lines. All three scene names point here, making this scene the start scene.
                Instantiate(revertPersistenObjectPrefab);
                RevertPersistentObject.revertPersistentObject.currentSceneName = sceneName;
                RevertPersistentObject.revertPersistentObject.sceneToGoBack = sceneName;
                RevertPersistentObject.revertPersistentObject.startScene = sceneName;
            }
            return true;
        }
    }
}
