/*
 * Test scene script that gives the round, square and disabled AudioButtons the clips of the first
 * three entries of dataList, matched by index. dataList needs at least three entries; a button
 * whose clip is missing or has zero length stays non-interactable, since AudioButton decides that
 * from the clip alone.
 */
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;

namespace Fenremex.TDD.UX
{
    public class ux_AudioButton : MonoBehaviourV2
    {
        public AudioModelSet dataList;
        [InjectComponent("Button_round")]
        private AudioButton _buttonRound;
        [InjectComponent("Button_square")]
        private AudioButton _buttonSquare;
        [InjectComponent("Button_disabled")]
        private AudioButton _buttonDisabled;

        protected override void AfterAwake()
        {
            logger.Debug("---Start");

            AudioButton[] audioButtons = {_buttonRound, _buttonSquare, _buttonDisabled};

            for (int i = 0; i < audioButtons.Length; i++)
            {
                var item = audioButtons[i];
                var model = new AudioModel
                {
                    clip = dataList.audioItems[i].clip,
                    audio_url = null
                };

                item.ApplyModel(model);
            }
        }
    }
}
