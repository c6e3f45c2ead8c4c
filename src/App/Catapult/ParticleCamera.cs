/*
 * Renders this orthographic camera by hand into a half-resolution render texture once per frame
 * through a coroutine. The camera itself is disabled so that Unity does not render it on its own.
 */
using System.Collections;
using UnityEngine;

namespace Fenremex.App.Catapult
{

    [RequireComponent(typeof (Camera))]
    public class ParticleCamera : MonoBehaviour
    {
        private RenderTexture _renderTexture;

		private void Awake()
		{
		    if (!GetComponent<Camera>().orthographic)
		        Debug.LogError("The particle camera must be orthographic in order to work.");

			// Orthographic size is half the view height in world units, so this gives one unit per
			// screen pixel. Integer division rounds odd heights down.
			GetComponent<Camera>().orthographicSize = Screen.height / 2;

            // Half the screen in each dimension with a 16-bit depth buffer; a 1920×1080 screen
            // gives a 960×540 texture.
            _renderTexture = new RenderTexture(Screen.width/2, Screen.height/2, 16);
            GetComponent<Camera>().targetTexture = _renderTexture;

            // A disabled camera can still be drawn through Render, which is what the coroutine
            // does.
            StartCoroutine(RenderParticles());

            GetComponent<Camera>().enabled = false; // We don't want to render anything through this camera
		}

        IEnumerator RenderParticles()
        {
            while (true)
            {
                // The active render texture is saved and restored so that other rendering is not
                // left pointing at this texture.
                RenderTexture currentRT = RenderTexture.active;
                RenderTexture.active = GetComponent<Camera>().targetTexture;

				GetComponent<Camera>().Render();

				RenderTexture.active = currentRT;

                // One render happens per frame for as long as the coroutine runs.
                yield return new WaitForEndOfFrame();
            }
        }
    }
}
