/*
 * Downloads an asset bundle through Unity's cache and opens the first scene it contains. Start
 * runs as a coroutine that waits for the cache, then for the download. If the download reports an
 * error, it logs the error and stops; otherwise it loads the scene by name.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Fenremex.App.ThreeWayQ
{
    public class AssetBundleManager : MonoBehaviour
    {
        private const string DIRECTORY_SCENE = "Assets/StaticAssets/Screens/3WayQ/Example/ux_3WayQ.unity";

        private const string ASSET_BUNDLE_NAME = "threewayqbundle.unity3d";
        private const string URL_SCENE = "server/assets/threewayqbundle";

        IEnumerator Start()
        {   // Download and store in unity cache
            while (!Caching.ready)
                yield return null;

            // The second argument is the cache version, and a cached copy is reused only when its
            // version matches.
            var www = WWW.LoadFromCacheOrDownload(URL_SCENE, 5);
            yield return www;
            
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.error);
                yield break;
            }
            var myLoadedAssetBundle = www.assetBundle;
            
            // Only the file name is passed, so a path ending in ux_3WayQ.unity becomes ux_3WayQ.
            string scene = Path.GetFileNameWithoutExtension(myLoadedAssetBundle.GetAllScenePaths()[0]);
            SceneManager.LoadScene(scene);
        }

        void StartV1()
        {
            DownloadAssets();
        }

        void DownloadAssets()
        {
            //Downloads and caches the scene directly in the url into our cache folder and loads it
            var www = WWW.LoadFromCacheOrDownload(URL_SCENE, 0);
            var myLoadedAssetBundle = www.assetBundle;
            string scene = myLoadedAssetBundle.GetAllScenePaths()[0];
            SceneManager.LoadScene(scene);
        }




    }
}
