/*
 * Half-time screen of a splash battle. ApplyModel keeps the mission context and sets an Exit
 * button whose message this same component handles. It also shows the challenge text with the away
 * player's name and plays the fill sound. Exit then moves the mission on through the stored
 * context.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;

using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.SplashBattle
{
    using Mission;
    using UI;

    public class BattleHalfTimeScreen : MonoBehaviourV2, IMissionScreen
    {
        // MissionScreen
        MissionContext context;

        [Inject]
        private Fenremex.Core.i18n.Babel babel;
        [InjectComponent("Button")]
        private ActionButton button;

        [Inject]
        private SplashBattleState battleState;

        public TextMesh baloonText;
        public ParticleSystem particles;
        int _numberOfParticles;
        /// <summary>
        /// A drip sound plays whenever the particle count has fallen since the last frame. Only one
        /// sound plays per frame, however many particles vanished. Example: a count of 10 followed
        /// by 8 plays one drip.
        /// </summary>
        void Update()
        {
            if (particles.particleCount < _numberOfParticles) {
                string[] tracks = {"sfx://splash-battle/drip1", "sfx://splash-battle/drip2", "sfx://splash-battle/drip3"};
                bus.Publish("cmd://audio-sfx/play/random", tracks);
            }
            _numberOfParticles = particles.particleCount;
        }

        public void ApplyModel(object model, MissionContext context)
        {
            this.context = context;

            button.ApplyModel(new ButtonModel()
            {
                command = "cmd://splash-battle/halftime/exit",
                text = babel.GetText("Exit"),
            });

            baloonText.text = babel.GetText("Splash Challenged {0}", battleState.awayPlayer.name);
            
            bus.Publish("cmd://audio-sfx/play", "sfx://splash-battle/fill");
        }

        /// <summary>
        /// Uses the context stored by ApplyModel, so ApplyModel must run first.
        /// </summary>
        [Subscribe("cmd://splash-battle/halftime/exit")]
        public void WhenExit()
        {
            context.Next ();
        }
    }
}
