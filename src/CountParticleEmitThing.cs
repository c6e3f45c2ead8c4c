/*
 * Emits bursts from one of three rock particle systems, small, large or shoot; each method takes a
 * float count.
 */
using UnityEngine;


        public class CountParticleEmitThing : MonoBehaviour {

            public ParticleSystem RockParticlesLarge;
            public ParticleSystem RockParticlesSmall;
            public ParticleSystem RockParticlesShoot;



            void StoneParticleEmit (float Amounty) {
                // FloorToInt rounds down, so 2.9 emits 2 and 0.5 emits none.
                int EmitAmounty = Mathf.FloorToInt (Amounty);
                RockParticlesSmall.Emit (EmitAmounty);
            }

            void StoneParticleEmitLarge (float Amounty) {
                int EmitAmounty = Mathf.FloorToInt (Amounty);
                RockParticlesLarge.Emit (EmitAmounty);
            }

            void StoneParticleEmitShoot (float Amounty) {
                int EmitAmounty = Mathf.FloorToInt (Amounty);
                RockParticlesShoot.Emit (EmitAmounty);
            }

        }
