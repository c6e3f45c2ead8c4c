/*
 * Holds Inspector-assigned references to one animator and two images, and has no behaviour of its
 * own.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.Mission;
namespace Fenremex.App.Battle {
	public class AnimationLayer : MonoBehaviour {
		
		public Animator QLosingAnimator;
		public Image imageWinningQ;
		public Image imageLosingQ;

	}
}
