/*
 * Receives animation events on the balloon's object and forwards each one to the parent
 * BalloonBehaviour method of the same name.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.Mission;
namespace Fenremex.App.Battle {
	public class BalloonAnimationEvent : MonoBehaviour {
		
		public BalloonBehaviour parent;

		void OnDoneDestroy(){
			parent.OnDoneDestroy ();
		}

		void OnSplash(){
			
			parent.OnSplash ();
		}
	}
}
