/*
 * Runs the end of a splash battle. It reads the winner and loser from the shared SplashBattleState
 * and shows their avatars and the winner's name. Balloons are then thrown at the loser, one for
 * each correct answer of the winner. Throwing starts when the loser animation publishes
 * EnableThrowing: a winning home player taps to throw, and otherwise a coroutine throws
 * automatically. Each balloon's splash message plays the loser's hit animation and sounds here,
 * and the Next modal appears once the balloon count reaches zero.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;

using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Fenremex.App.Mission;

using Fenremex.App.Battle;
using UnityEngine.EventSystems;
using Spine.Unity;

namespace Fenremex.App.SplashBattle
{
    public class BattleEndScreen : MonoBehaviourV2, Fenremex.App.Mission.IMissionScreen, IPointerDownHandler
    {
        [InjectComponent("winnerText")]
        private Text winnerText;
        [InjectComponent("usernameText")]
        private Text usernameText;
        [InjectComponent("nextModal")]
        private NextModal nextModal;
        [InjectComponent("animationLayer")]
        private AnimationLayer animationLayer;

        [Inject]
        private Fenremex.Core.i18n.Babel babel;

        public GameObject balloonPrefab;

        public Transform balloonHolder;

        private Animator qLosingAnimator;


        private BattleEndscreenModel model;
        [Inject]
        private SplashBattleState battleState;

        public bool throwingEnabled;

        /// <summary>
        /// Both texts sit bottom-centered and shrink to fit, up to size 300.
        /// </summary>
        protected override void AfterAwake()
        {
            winnerText.alignment = TextAnchor.LowerCenter;
            winnerText.resizeTextMaxSize = 300;
            winnerText.resizeTextForBestFit = true;

            usernameText.alignment = TextAnchor.LowerCenter;
            usernameText.resizeTextMaxSize = 300;
            usernameText.resizeTextForBestFit = true;
        }

        /// <summary>
        /// Both parameters are ignored and the model is built from the injected battle state, which
        /// is why BattleResultScreen can pass nulls. Example: a winner with 3 correct answers gets
        /// 3 balloons.
        /// </summary>
        public void ApplyModel(object model, MissionContext context)
        {
            var resultScreenModel = new BattleEndscreenModel()
            {
                username = battleState.winner.name,
                winAvatar = battleState.winner.avatar_url_sprite,
                loseAvatar = battleState.looser.avatar_url_sprite,
                balloon_amount = battleState.winner.progress.correct_count,
                is_home_winner = battleState.isHomeWinner,
            };
            ApplyModel(resultScreenModel);
        }
        
        public void PlayWinnerTextAudio()
        {
            bus.Publish("cmd://audio-sfx/play", "sfx://splash-battle/text_appear");
        }

        public void ApplyModel(BattleEndscreenModel model)
        {
            this.model = model;

            winnerText.text = babel.GetText("wint");
            usernameText.text = this.model.username;

            animationLayer.imageWinningQ.sprite = this.model.winAvatar;
            animationLayer.imageLosingQ.sprite = this.model.loseAvatar;

            // Next stays hidden until the balloons are used up.
            nextModal.Disable();
        }

        /// <summary>
        /// Throws at x = 200 once a second and decrements the count after each throw. When the
        /// count drops to 0 or below, the Next modal appears and the loop ends. Example: 3 balloons
        /// are thrown at 0 s, 1 s and 2 s, and Next appears with the third.
        /// </summary>
        IEnumerator AutoThrow()
        {
            bool throwingDone = false;
            while (!throwingDone)
            {
                ThrowBalloon(200);

                model.balloon_amount--;
                if (model.balloon_amount <= 0)
                {
                    throwingDone = true;
                    nextModal.Enable();
                }

                yield return new WaitForSeconds(1f);
            }
        }

        /// <summary>
        /// Tap throwing works only after EnableThrowing has set throwingEnabled for a winning home
        /// player, and only while balloons remain. The tapped x, in this screen's local
        /// coordinates, becomes the balloon's x.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if (throwingEnabled && model.is_home_winner && model.balloon_amount > 0)
            {
                ThrowBalloon(GetPoint(eventData).x);
                model.balloon_amount--;
                if (model.balloon_amount <= 0)
                {
                    nextModal.Enable();
                    throwingEnabled = false;
                }
            }
        }

        public void ThrowBalloon(float xPos)
        {
            // Each balloon is a new prefab instance under balloonHolder, placed at the given local
            // x with y = 0, and its scale is reset to one after reparenting.
            var balloon = Instantiate<GameObject>(balloonPrefab);
            balloon.transform.SetParent(balloonHolder);
            balloon.transform.localScale = Vector3.one;
            balloon.transform.localPosition= new Vector3(xPos, 0 ,0);

            string[] trackNames = {"sfx://splash-battle/throw1", "sfx://splash-battle/throw2", "sfx://splash-battle/throw3"};
            bus.Publish("cmd://audio-sfx/play/random", trackNames);
        }

        Vector2 GetPoint(PointerEventData ped)
        {
            Vector2 result;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), ped.position, ped.pressEventCamera, out result);
            return result;
        }


        /// <summary>
        /// With zero balloons this goes straight to Next. Otherwise a home winner throws by
        /// tapping, and in any other case the balloons are thrown automatically.
        /// </summary>
        [Subscribe("cmd://SplashBattle/EnableThrowing")]
        public void EnableThrowing()
        {
            if (model.balloon_amount == 0)
            {
                nextModal.Enable();
            }
            else if (model.is_home_winner)
            {
                throwingEnabled = true;
            }
            else
            {
                StartCoroutine(AutoThrow());
            }
        }

        /// <summary>
        /// Every balloon publishes this on its splash, so each hit plays the loser's BalloonHit
        /// trigger, one random hit sound and one random pop sound.
        /// </summary>
        [Subscribe("cmd://SplashBattle/Splash")]
        public void OnSplash()
        {
            animationLayer.QLosingAnimator.SetTrigger("BalloonHit");

            string[] slashTracks = {"sfx://splash-battle/hit1", "sfx://splash-battle/hit2"};
            bus.Publish("cmd://audio-sfx/play/random", slashTracks);

            string[] bubbleTracks = {"sfx://splash-battle/pop1", "sfx://splash-battle/pop2"};
            bus.Publish("cmd://audio-sfx/play/random", bubbleTracks);
        }


    }
}
