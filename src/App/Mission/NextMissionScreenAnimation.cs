/*
 * Keeps two animation objects hidden from Awake until ShowAnimation turns both on.
 * DestroyAnimation hides the whole object first, since Destroy only takes effect at the end of the
 * frame.
 */
using UnityEngine;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;

namespace Fenremex.App.Mission
{
public class NextMissionScreenAnimation : MonoBehaviour {
    public GameObject endQAnimation;
    public GameObject raysAnimaton;

    void Awake () {
        endQAnimation.SetActive (false);
        raysAnimaton.SetActive (false);
	}

    public void ShowAnimation()
    {
        endQAnimation.SetActive (true);
        raysAnimaton.SetActive (true);
    
    }

    public void DestroyAnimation()
    {
        this.gameObject.SetActive (false);
		GameObject.Destroy (this.gameObject);

    }

}
}
