/*
 * Demo menu. For each configured item it builds a button labeled with the item's name; clicking
 * that button sets the animator's Demo flag and remembers the item's prefab. MenuTransitionEnd
 * then instantiates that prefab under demoTarget, and BackButtonClicked removes it and clears the
 * flag.
 */
using Fenremex.App.Assessment;
using Fenremex.App.UI;
using UnityEngine;
using Fenremex.Core.IOC.Builder;
using Fenremex.Widget.Characters2D;
using UnityEngine.Events;
using Fenremex.Core.IOC;
using Fenremex.Core.Audio;
using Fenremex.Core.IOC.Serializing;

namespace Fenremex.TDD {
    public class ux_Demo : MonoBehaviourV2 {
		public SimpleBuilderItem[] itemsToDemo;

		public Animator animator;

		public RectTransform demoTarget;

		[InjectComponent("menuBuilder")]
		ListBuilder menuBuilder;

		GameObject prefabToInstantiate;
		GameObject objectBeginDemoed;

		protected override void AfterAwake ()
		{
			var model = new ButtonWithOptionalIconModel ();
			for (int i = 0; i < itemsToDemo.Length; i++) {
				var item = itemsToDemo [i];
				model.text = item.name;
				// http://stackoverflow.com/questions/20132469/c-sharp-lambda-expressions-captured-variable-in-loop
				var myButtonComponentModel=menuBuilder.Resolve<ButtonWithOptionalIcon> ();
				myButtonComponentModel.ApplyModel (model);
				GenericButton  con =myButtonComponentModel.gameObject.GetComponentInChildren<GenericButton>();
				con.onClick.AddListener (() => {
					animator.SetBool("Demo", true);
					prefabToInstantiate =item.prefab;
				});
			}
		}
		public void BackButtonClicked(){
			if (objectBeginDemoed != null) {
				objectBeginDemoed.SetActive (false);
				// The object is deactivated first because Destroy only takes effect later in the
				// frame. Clearing the reference makes a second back click skip this block.
				Destroy (objectBeginDemoed);
				objectBeginDemoed = null;
			}
			animator.SetBool("Demo", false);
		}

		public void MenuTransitionEnd(){
			// Uses whichever prefab the last clicked button stored, so a menu button must have
			// been clicked first. Passing false to SetParent keeps the prefab's local layout
			// values instead of its world position.
			objectBeginDemoed = Instantiate (prefabToInstantiate) as GameObject;
			RectTransform r = objectBeginDemoed.GetComponent<RectTransform> ();
			r.SetParent (demoTarget, false);
		}
    }
}
