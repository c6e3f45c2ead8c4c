/*
 * Drives the jackpot coin display. ApplyModel sets the coin total and the chest's full scale.
 * Animated deltas raise the total at once but let particle bursts catch up over time, because
 * emitted_coins trails coins until OnCoinBurst has emitted the difference. Each animated delta
 * also publishes a chest grow state from 0 to 5. Shower commands play the body emitter and count
 * the text down, and the shower-off command asks the chest to reset.
 */
using System.Collections;
using System.Collections.Generic;
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;
using UnityEngine;

namespace Fenremex.App.LiveBattle
{
    public class Jackpot : MonoBehaviourV2
    {
        [InjectComponent("coinEmitter")]
        private CoinEmitter coinEmitter;

        [InjectComponent("coinBodyEmitter")]
        private CoinEmitter coinBodyEmitter;

        /// <summary>
        /// This and coinAmountText are both found on the child named "coinAmountText", so that one
        /// object carries the sucker and the text.
        /// </summary>
        [InjectComponent("coinAmountText")]
        private ParticleSucker coinParticleSucker;

        [InjectComponent("coinAmountText")]
        private CoinAmountText coinAmountText;

        private Coroutine currentCoroutine;
        /// <summary>
        /// The shared counters read and written by every handler and by the burst coroutines.
        /// </summary>
        private JackpotModel model = new JackpotModel();

        /// <summary>
        /// Used as a min/max pair in seconds: each wait before or between bursts is a random value
        /// from 0.5 to 1.5.
        /// </summary>
        private readonly Vector2 EMIT_BURST_DELAY_RANGE = new Vector2(0.5f, 1.5f);
        /// <summary>
        /// Used as a min/max pair of coins per burst; the y value (10) also decides when the
        /// remainder is emitted all at once.
        /// </summary>
        private readonly Vector2 EMIT_BURST_AMOUNT_RANGE = new Vector2(3, 10);

        /// <summary>
        /// The number of steps the chest grows through from empty to max_coins.
        /// </summary>
        private const float GROW_ANIMATION_STATES = 5f;

        protected override void AfterAwake()
        {
            // Links the sucker to the same particle system that bursts emit into.
            coinParticleSucker.pSys = coinEmitter.coinParticleSystem;
        }

        public void ApplyModel(JackpotUpdateModel jackpotModel)
        {
            // Setting emitted_coins equal to coins means a full model never triggers bursts for
            // coins already in the pot.
            model.coins = model.emitted_coins = jackpotModel.coins;
            // E.g. start_jackpot 100 with 10 players at 5 coins per answer gives max_coins 150.
            model.max_coins = jackpotModel.start_jackpot + (jackpotModel.max_players * jackpotModel.coins_per_answer);

            logger.Debug("Coins: {0}, Max Coins {1}", model.coins, model.max_coins);

            coinAmountText.SetCoinText(model.coins);
        }

        public void RefreshUI()
        {
            // Stops only the pending RunCoinBurst. An OnCoinBurst already running is a separate
            // coroutine, but it ends at its next loop check once emitted_coins equals coins.
            if (currentCoroutine != null)
            {
                StopCoroutine(currentCoroutine);
            }
            model.emitted_coins = model.coins;
            coinAmountText.SetCoinText(model.coins);
        }

        [Subscribe(JackpotSignals.cmd_Jackpot_Coins_Add_Model)]
        public void ApplyDeltaModel(JackpotUpdateModel jackpotModel)
        {
            // Without animation the emitted count moves with the total, so no burst will make up
            // the difference later.
            model.coins += jackpotModel.delta_coins;
            model.emitted_coins = model.coins;
        }

        [Subscribe(JackpotSignals.cmd_Jackpot_Coins_Add_With_Animation)]
        public void ApplyDeltaModelWithAnimation(JackpotUpdateModel jackpotModel)
        {
            // emitted_coins is left behind here; the gap is what OnCoinBurst later emits as
            // particles.
            model.coins += jackpotModel.delta_coins;

            FireRunCoinBurst();

            // Mathf.Max keeps the published state from going below 0.
            bus.Publish(JackpotSignals.cmd_jackpot_room_grow_chest, Mathf.Max(0, GetChestAnimationState()));
        }

        private void FireRunCoinBurst()
        {
            // A new animated delta restarts the random delay, so only one RunCoinBurst is pending
            // at a time.
            if (currentCoroutine != null)
            {
                StopCoroutine(currentCoroutine);
            }
            currentCoroutine = StartCoroutine(RunCoinBurst());
        }

        private int GetChestAnimationState()
        {
            // E.g. 90 of 150 coins is 0.6; with steps of 0.2 that is 3 after rounding.
            float percent = (float)model.coins / model.max_coins;
            float stepChange = 1f / GROW_ANIMATION_STATES;
            return Mathf.RoundToInt(percent / stepChange);
        }

        IEnumerator RunCoinBurst()
        {
            yield return new WaitForSeconds(Random.Range(EMIT_BURST_DELAY_RANGE.x, EMIT_BURST_DELAY_RANGE.y));
            // Bursting runs as its own coroutine, so this one ends after publishing the burst
            // signal.
            StartCoroutine(OnCoinBurst());
            bus.Publish(JackpotSignals.cmd_Jackpot_Coins_Burst);
        }

        IEnumerator OnCoinBurst()
        {
            while (model.emitted_coins < model.coins)
            {
                float emitBurstAmount = Random.Range(EMIT_BURST_AMOUNT_RANGE.x, EMIT_BURST_AMOUNT_RANGE.y);
                int remainder = model.coins - model.emitted_coins;
                // A gap under 10 is emitted in one burst. E.g. a gap of 25 may lose 7 and then 9,
                // and the last 9 go out together.
                if (remainder < EMIT_BURST_AMOUNT_RANGE.y)
                {
                    CoinBurst(remainder);
                }
                else
                {
                    // The random float is cut down to an int, so 3.9 emits 3.
                    CoinBurst((int)emitBurstAmount);
                }
                yield return new WaitForSeconds(Random.Range(EMIT_BURST_DELAY_RANGE.x, EMIT_BURST_DELAY_RANGE.y));
            }
        }

        private void CoinBurst(int amount)
        {
            coinEmitter.coinParticleSystem.Emit(amount);
            // Counting each emission keeps the loop condition moving toward coins.
            model.emitted_coins += amount;
        }

        [Subscribe(JackpotSignals.cmd_jackpot_coin_shower)]
        public void StartShower()
        {
            coinBodyEmitter.gameObject.SetActive(true);
            coinBodyEmitter.coinParticleSystem.Play();

            // Starts the text counting down from its current amount to 0.
            coinAmountText.Reset();
        }

        [Subscribe(JackpotSignals.cmd_jackpot_coin_shower_off)]
        public void StopShower()
        {
            coinBodyEmitter.coinParticleSystem.Stop();
            // The chest-reset topic, which the chest clears its shower flags on.
            bus.Publish(JackpotSignals.cmd_jackpot_room_reset_chest);
        }
    }
    /// <summary>
    /// Jackpot's working counters. coins is the total, emitted_coins is how many of them have been
    /// shown as particles, and max_coins is the total at which the chest reaches its last grow
    /// state.
    /// </summary>
    [System.Serializable]
    public class JackpotModel
    {
        public int coins;
        public int emitted_coins;
        public int max_coins;
    }
}
