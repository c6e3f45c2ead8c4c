/*
 * Drives the jackpot chest animators from bus topics. The grow-state integer comes from Jackpot's
 * coin ratio, and the showerCoins flag is set or cleared on the body, both arms and the legs
 * together.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;

namespace Fenremex.App.UI
{
    public class Chest : MonoBehaviourV2
    {
        public ParticleSucker particleSucker;

        public Animator chestAnimator;
        public Animator chestArmLeft;
        public Animator chestArmRight;
        public Animator chestLegs;

        private int currentState;

        /// <summary>
        /// Listens on the same literal string as JackpotSignals.cmd_jackpot_room_grow_chest.
        /// </summary>
        [Subscribe("cmd://jackpot/room-grow-chest")]
        public void GrowChest(int state)
        {
            logger.Debug("Chest Animation state: {0}", state);
            // Repeated states are skipped. currentState starts at 0, so a first state of 0 does
            // not touch the animator.
            if (currentState == state)
            {
                return;
            }
            currentState = state;
            chestAnimator.SetInteger("GrowState", currentState);
        }

        [Subscribe("cmd://jackpot/room-reset-chest")]
        public void Reset()
        {
            logger.Debug("RESET chest animations");
            // All four animators are cleared together, mirroring ShowerCoins.
            chestArmLeft.SetBool("showerCoins", false);
            chestArmRight.SetBool("showerCoins", false);
            chestLegs.SetBool("showerCoins", false);
            chestAnimator.SetBool("showerCoins", false);
        }

        [Subscribe("cmd://jackpot/coin-shower")]
        public void ShowerCoins()
        {
            chestArmLeft.SetBool("showerCoins", true);
            chestArmRight.SetBool("showerCoins", true);
            chestLegs.SetBool("showerCoins", true);
            chestAnimator.SetBool("showerCoins", true);
        }
    }
}
