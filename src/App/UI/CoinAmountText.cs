/*
 * Shows the jackpot coin count. The count can be set outright, raised by one, or counted down to
 * zero over a few seconds.
 */
using System.Collections;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.UI
{
    public class CoinAmountText : MonoBehaviourV2
    {
        [InjectComponent("txtCoinAmount")]
        private Text coinText;

        private int amount = 0;

        private void Start()
        {
            coinText.text = "0";
        }

        public void SetCoinText(int amount)
        {
            this.amount = amount;
            coinText.text = amount.ToString();
        }

        public void IncreaseCoinText()
        {
            amount++;
            coinText.text = amount.ToString();
        }

        public void Reset()
        {
            Coroutine coroutine = StartCoroutine(CountDown());
        }

        /// <summary>
        /// Counts the shown value down in steps of a tenth every 0.3 seconds, e.g. 100 shows 90, 80
        /// and so on. Lerp clamps its t, so the last pass, where counter falls below 0, shows 0.
        /// </summary>
        public IEnumerator CountDown()
        {
            var counter = 1f;
            while (counter >= 0)
            {
                counter -= 0.1f;
                coinText.text = Mathf.FloorToInt(Mathf.Lerp(0, this.amount, counter)).ToString();

                yield return new WaitForSeconds(0.3f);
            }
            // amount keeps its old value until the countdown ends, because each pass interpolates
            // from it.
            amount = 0;
        }
    }
}
