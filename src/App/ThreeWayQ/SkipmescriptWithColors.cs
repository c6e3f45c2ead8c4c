/*
 * On each entry into an animator state, picks a random value for the animator's "Clipswitcher"
 * integer and recolors two UI images with a pair of colors held on a SpriteToStateMachineAttacher.
 * The attacher assigns itself to the spriteToStateMachineAttacher field in its Start, so that must
 * happen before any state entry reads it. The mode string sets the range of the random pick and
 * decides whether the color pair is random or fixed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Fenremex.App.ThreeWayQ {
    public class SkipmescriptWithColors : StateMachineBehaviour
    {
       [HideInInspector] public SpriteToStateMachineAttacher spriteToStateMachineAttacher;
      
       /// <summary>
       /// Compared by exact string match; any value other than the three handled ones leaves both
       /// the animator parameter and the colors unchanged.
       /// </summary>
       public  string WhatKindOfBalloon;
        private  int Randomcolor;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {

            if (WhatKindOfBalloon == "AtLoserQ"){
            // Unity's integer Random.Range excludes the maximum, so this yields 1 to 12.
            animator.SetInteger("Clipswitcher", Random.Range (1, 13));
            // Yields 1 to 8, so each draw lands on exactly one of the eight color pairs below; for
            // example, 3 applies C1 and C2.
            Randomcolor = Random.Range (1, 9);
            
            if (Randomcolor == 1){
            spriteToStateMachineAttacher.Target1.color = spriteToStateMachineAttacher.A1;
            spriteToStateMachineAttacher.Target2.color = spriteToStateMachineAttacher.A2;	}
            
            else if (Randomcolor == 2){
            spriteToStateMachineAttacher.Target1.color = spriteToStateMachineAttacher.B1;
            spriteToStateMachineAttacher.Target2.color = spriteToStateMachineAttacher.B2;	}
            
            else if (Randomcolor == 3){
            spriteToStateMachineAttacher.Target1.color = spriteToStateMachineAttacher.C1;
            spriteToStateMachineAttacher.Target2.color = spriteToStateMachineAttacher.C2;	}
            
            else if (Randomcolor == 4){
            spriteToStateMachineAttacher.Target1.color = spriteToStateMachineAttacher.D1;
            spriteToStateMachineAttacher.Target2.color = spriteToStateMachineAttacher.D2;	}
            else if (Randomcolor == 5){
            spriteToStateMachineAttacher.Target1.color = spriteToStateMachineAttacher.E1;
            spriteToStateMachineAttacher.Target2.color = spriteToStateMachineAttacher.E2;	}
            
            else if (Randomcolor == 6){
            spriteToStateMachineAttacher.Target1.color = spriteToStateMachineAttacher.F1;
            spriteToStateMachineAttacher.Target2.color = spriteToStateMachineAttacher.F2;	}
            else if (Randomcolor == 7){
            spriteToStateMachineAttacher.Target1.color = spriteToStateMachineAttacher.G1;
            spriteToStateMachineAttacher.Target2.color = spriteToStateMachineAttacher.G2;	}
            else if (Randomcolor == 8){
            spriteToStateMachineAttacher.Target1.color = spriteToStateMachineAttacher.H1;
            spriteToStateMachineAttacher.Target2.color = spriteToStateMachineAttacher.H2;	}
        }
         else if (WhatKindOfBalloon == "AtPlayerAndHit")
         {
            // Yields 1 or 2; this mode always uses the A pair, while the score mode below uses the
            // B pair.
            animator.SetInteger("Clipswitcher", Random.Range (1, 3));
            spriteToStateMachineAttacher.Target1.color = spriteToStateMachineAttacher.A1;
            spriteToStateMachineAttacher.Target2.color = spriteToStateMachineAttacher.A2;
    	 }
        else if (WhatKindOfBalloon == "AtPlayerAndShowScore")
        {
            animator.SetInteger("Clipswitcher", Random.Range (1, 3));
            spriteToStateMachineAttacher.Target1.color = spriteToStateMachineAttacher.B1;
            spriteToStateMachineAttacher.Target2.color = spriteToStateMachineAttacher.B2;
    	}

         
       }
       
    }
}
