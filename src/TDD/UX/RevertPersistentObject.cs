/*
 * A single object kept across scene loads that returns to the test menus. Escape or a click loads
 * sceneToGoBack and sets currentTestCase to -1, which TestController reads as "show the case
 * list". TestController and ux_AddingAll set the scene names and the case index it holds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Fenremex.TDD.UX {
    public class RevertPersistentObject : MonoBehaviour {
        public static RevertPersistentObject revertPersistentObject;
        public string startScene = "ux_addingAll";
        public string sceneToGoBack = "ux_addingAll";
        public string currentSceneName = "ux_addingAll";
        public int currentTestCase = -1;

        public void GoBack() {
            currentTestCase = -1;
            SceneManager.LoadScene(sceneToGoBack);
        }
        void Awake() {
            // A copy created when a later scene loads destroys itself, leaving the first instance
            // and its stored scene names in place.
            if ((revertPersistentObject != null) && (revertPersistentObject != this)) {
                Destroy(this.gameObject);
            } else {
                revertPersistentObject = this;
                DontDestroyOnLoad(this);
                // Placed 10% across and 95% up the view, one unit in front of the main camera.
                transform.position = Camera.main.ViewportToWorldPoint(new Vector3(.1f, .95f, 1f));
            }
        }

        void Update() {
            if (Input.GetKey(KeyCode.Escape)) {
                GoBack();
            }
        }

        void OnMouseDown() {
            GoBack();
        }
    }
}
