/*
 * Loads SceneName additively and publishes a loaded-and-activated message only once the load has
 * finished and PlayGameNow has been called, in either order.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Fenremex.Core.IOC;

namespace Fenremex.App.SceneLoaders
{
	public class SceneAdditiveLoader : MonoBehaviourV2
	{
		public string SceneName;

		/// <summary>
		/// Set when a load completes and cleared when activation consumes it.
		/// </summary>
		protected bool isSceneLoaded;
		protected bool isSceneShouldPlay;
		protected bool isSceneLoadedOnceAlready;

	    public void UnloadScene()
	    {
	        if (SceneManager.GetSceneByName(SceneName).isLoaded)
	        {
		        StartCoroutine(UnloadSceneCoroutine());
	        }
	    }

	    private IEnumerator UnloadSceneCoroutine()
	    {
		    yield return new WaitForSeconds(0f);
		    SceneManager.UnloadScene(SceneName);
	    }

		public void LoadGameAsync()
		{
			// After the first completed load, later calls start nothing.
			if (!isSceneLoadedOnceAlready)
			{
				StartCoroutine(LoadSceneAsyncCoroutine());	
			}
		}

		protected IEnumerator LoadSceneAsyncCoroutine()
		{
			// Queues an unload of any loaded copy before the new load starts.
			UnloadScene();

			isSceneShouldPlay = false;
			isSceneLoaded = false;

			AsyncOperation asyncOp = SceneManager.LoadSceneAsync(SceneName, LoadSceneMode.Additive);
			yield return asyncOp;

			OnSceneLoadedInMemory();

			CheckToActivateGame();
		}

		protected virtual void OnSceneLoadedInMemory()
		{
			isSceneLoaded = true;
			isSceneLoadedOnceAlready = true;
		}

		public void PlayGameNow()
		{
			isSceneShouldPlay = true;

			CheckToActivateGame();
		}

		/// <summary>
		/// Whichever of load completion or PlayGameNow comes second finds both flags set and
		/// activates. After the first load, PlayGameNow alone is enough.
		/// </summary>
		public virtual void CheckToActivateGame()
		{
			if (isSceneShouldPlay)
			{
				if (isSceneLoaded)
				{
					ActivateAndPlayGame();

					isSceneShouldPlay = false;
					isSceneLoaded = false;
				}
				else if (isSceneLoadedOnceAlready)
				{
					ActivateAndPlayGame();
				}
			}
		}

		protected virtual void ActivateAndPlayGame()
		{
			isSceneLoaded = false;
			isSceneShouldPlay = false;
			bus.Publish("cmd://3wayq/OnSceneLoadedAndActivated", SceneName);
		}
	}
}
