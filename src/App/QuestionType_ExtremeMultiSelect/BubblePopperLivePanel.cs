/*
 * Groups three life indicators in order duck1 to duck3. ResetLives restores all of them, and
 * SetLives kills indicators from the last one down.
 */
using Fenremex.Core.IOC;
using UnityEngine;
using Fenremex.Core.Signaling;
using Fenremex.Core.Logging;

namespace Fenremex.App.QuestionType_ExtremeMultiSelect {

  public class BubblePopperLivePanel : MonoBehaviourV2
  {
    [InjectComponent("duck1")]
    BubblePopperLiveManager duck1;

    [InjectComponent("duck2")]
    BubblePopperLiveManager duck2;

    [InjectComponent("duck3")]
    BubblePopperLiveManager duck3;

    BubblePopperLiveManager[] duckLiveList;

    protected override void AfterAwake(){
      duckLiveList = new []{duck1, duck2, duck3};
    }

    public void ResetLives(){
      for(int i=0; i<duckLiveList.Length;i++){
        duckLiveList[i].animator.Play("Default");
        duckLiveList[i].Reset();
      }
    }

    public void SetLives(int lives){

      // Kills index 2 down to index lives. For example, lives 1 kills indices 2 and 1, and lives 3
      // or more kills none. lives must be 0 or more.
      for(int i=2;i>lives-1;i--){
        duckLiveList[i].Die();
      }
    }
  }
}
