/*
 * Declares the player moves of the three-way question game and the proxy screen manager that
 * handles enabling and disabling, the onboarding flag, coin collection and game end, and takes a
 * model with its mission context.
 */
using UnityEngine;
using Fenremex.App.Mission;

namespace Fenremex.App.ThreeWayQ
{
    public enum GameAction {
        None,
        MoveRight,
        MoveLeft,
        Jump,
        Slide,
    }

    public interface IThreeWayQProxyScreenManager
    {
        void OnEnableMe ();
        void OnDisableMe ();
        void SetIsOnBoarding (bool isOnBoarding);
        void WhenGameFinished ();
        void WhenCoinCollected ();
        void ApplyModelMe (object model, MissionContext context);
    }
}
