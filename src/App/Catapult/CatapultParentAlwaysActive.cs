using Fenremex.App.Bridges;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;

namespace Fenremex.App.Catapult
{
	/// <summary>
	///     quick fix für das Problem mit ZeroQ und disabled game objects;
	///     dieses Skript ist auf dem Game object, welches von den game objects der Szene genutzt wird um die Szene zu
	///     (de)aktivieren
	///     Dieses wird nach dem clientseitigen Laden der Szene aktiviert und Subscriben anschließend auch
	/// </summary>
	public class CatapultParentAlwaysActive : MonoBehaviourV2
	{
		public GameObject GameParent;
		public CatapultScreen catapultScreen;

		/// <summary>
		/// Receives scene activation on this always-active object, since subscriptions on the
		/// disabled game parent would not run.
		/// </summary>
		[Subscribe("cmd://catapult/onActivateSceneParent")]
		public void ActivateScene(CatapultQuestionTuple tuple)
		{
			// The parent must be active before ApplyModel so the screen's children can build.
			GameParent.SetActive(true);
			catapultScreen.ApplyModel(tuple);
		}

		[Subscribe("cmd://catapult/onDeActivateSceneParent")]
		public void DeactivateScene()
		{
			GameParent.SetActive(false);
		}
	}
}
