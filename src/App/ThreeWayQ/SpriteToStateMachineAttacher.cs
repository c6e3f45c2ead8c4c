/*
 * Lets an animator state machine behaviour recolor this object's images, and slows the animation
 * to a stop and back for a while. Awake caches the Animator on the same GameObject, and Start
 * hands this component to the SkipmescriptWithColors behaviour found on that animator. DoCoroutine
 * runs a timed speed ramp on the cached animator.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace Fenremex.App.ThreeWayQ {
    public class SpriteToStateMachineAttacher : MonoBehaviour
    {
       private Animator animator;
       private SkipmescriptWithColors skipMeScriptWithColors;
       
       public  UnityEngine.UI.Image Target1;
       public  UnityEngine.UI.Image Target2;
       public  UnityEngine.Color A1 ;
       public  UnityEngine.Color A2 ;
       public  UnityEngine.Color B1 ;
       public  UnityEngine.Color B2 ;
       public  UnityEngine.Color C1 ;
       public  UnityEngine.Color C2 ;
       public  UnityEngine.Color D1 ;
       public  UnityEngine.Color D2 ;
       public  UnityEngine.Color E1 ;
       public  UnityEngine.Color E2 ;
       public  UnityEngine.Color F1 ;
       public  UnityEngine.Color F2 ;
       public  UnityEngine.Color G1 ;
       public  UnityEngine.Color G2 ;
       public  UnityEngine.Color H1 ;
       public  UnityEngine.Color H2 ;

     

       private void Awake() 
       {
           animator = GetComponent<Animator>();
       }

       void Start()
       {
           // GetBehaviour returns the first matching behaviour in the controller, so only that
           // instance receives this reference; it relies on the animator cached in Awake.
           skipMeScriptWithColors = animator.GetBehaviour<SkipmescriptWithColors>();
           skipMeScriptWithColors.spriteToStateMachineAttacher = this;
       }
       
       /// <summary>
       /// The pause between the two ramps is fixed at one second.
       /// </summary>
       public void DoCoroutine (float fadeTime)
       {
           StartCoroutine(TimeFader(fadeTime, 1f));
       }

       /// <summary>
       /// Each frame, speed falls linearly from 1 to 0 over fadeTime, holds at 0 for pauseTime,
       /// then rises back to 1 over fadeTime. With fadeTime 0.5, after 0.25 seconds the speed is
       /// Lerp(1, 0, 0.5) = 0.5. If fadeTime is zero or less, both ramp loops are skipped and only
       /// the hold runs.
       /// </summary>
       IEnumerator TimeFader (float fadeTime, float pauseTime)
       {
       
           float elapsedTime = 0;

           var startingSpeed = 1;
           var endSpeed = 0;
           while (elapsedTime < fadeTime)
           {
               
               // The loop's last value is just above 0, since it ends before elapsedTime
               // reaches fadeTime; the speed is set to 0 after it.
               animator.speed = Mathf.Lerp(startingSpeed, endSpeed, (elapsedTime / fadeTime));
               elapsedTime += Time.deltaTime;

               yield return new WaitForEndOfFrame();
           }
           

           animator.speed = endSpeed;
           elapsedTime = 0;

           while (elapsedTime < pauseTime)
           {
               elapsedTime += Time.deltaTime;
               yield return new WaitForEndOfFrame();
           }
           
           elapsedTime = 0;
         
           while (elapsedTime < fadeTime)
           {
               // The loop's last value is just below 1, because it also exits before the ratio
               // reaches 1; the speed is set to 1 after it.
               animator.speed = Mathf.Lerp(endSpeed, startingSpeed, (elapsedTime / fadeTime));
               elapsedTime += Time.deltaTime;
               yield return new WaitForEndOfFrame();
           }
           animator.speed = startingSpeed;
           
                    
       }
    }
}
