/*
 * Click reloads the scene that is loaded now, by its build index, so the level starts over.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Fenremex.App.ThreeWayQ
{

    public class ButtonRetryManager : MonoBehaviour
    {

        public void Click()
        {
            Debug.Log("Clicked");
            SceneManager.LoadScene(Application.loadedLevel);
        }

    }
}
