/*
 * Triggers one character's effects. Floored float amounts become bursts on the fart, food chunk,
 * tear, tongue spit and pickle sweat systems. Drool, pickle spit and the fart cloud are game
 * objects that get switched on.
 */
using UnityEngine;


        public class ParticleEmitThing : MonoBehaviour {

            public GameObject Drool;
            public ParticleSystem FoodChunksLarge;
            public ParticleSystem FoodChunksSmall;
            public ParticleSystem TongueSpit;
            public ParticleSystem PickleSweatR;
            public ParticleSystem PickleSweatL;
            public ParticleSystem fartOne;
            public ParticleSystem fartTwo;
            public ParticleSystem fartThree;
            public GameObject fartCloud;
            public ParticleSystem tearsOne;
            public ParticleSystem tearsTwo;
            public ParticleSystem tearsThree;
            public ParticleSystem tearsFour;
            public GameObject PickleSpitOne;
            public GameObject PickleSpitTwo;

            void FartEmit (float Amounty) {
                // The third fart system gets half through integer division: an amount of 5 emits
                // 5, 5 and 2.
                int EmitAmounty = Mathf.FloorToInt (Amounty);
                fartOne.Emit (EmitAmounty);
                fartTwo.Emit (EmitAmounty);
                fartThree.Emit (EmitAmounty / 2);
                fartCloud.SetActive (true);
            }

            void DroolEmit () {
                Drool.SetActive (true);
                // Setting time to 0 restarts the drool system from its beginning, even when it was
                // already active.
                Drool.GetComponent<ParticleSystem> ().time = 0;
            }

            void FoodChunksEmitLarge (float Amounty) {
                int EmitAmounty = Mathf.FloorToInt (Amounty);
                FoodChunksLarge.Emit (EmitAmounty);
            }

            void FoodChunksEmitSmall (float Amounty) {
                int EmitAmounty = Mathf.FloorToInt (Amounty);
                FoodChunksSmall.Emit (EmitAmounty);
            }

            void TearEmit (float Amounty) {
                // Each of the four tear systems emits the same floored count; 3.7, for example,
                // gives 3 on each.
                int EmitAmounty = Mathf.FloorToInt (Amounty);
                tearsOne.Emit (EmitAmounty);
                tearsTwo.Emit (EmitAmounty);
                tearsThree.Emit (EmitAmounty);
                tearsFour.Emit (EmitAmounty);
            }

            void TongueSpitEmit (float Amounty) {
                int EmitAmounty = Mathf.FloorToInt (Amounty);
                TongueSpit.Emit (EmitAmounty);
            }

            void PickleSpitCover () {
                PickleSpitOne.SetActive (true);
                PickleSpitTwo.SetActive (true);
                // Both spit systems restart from time 0 after being switched on.
                PickleSpitOne.GetComponent<ParticleSystem> ().time = 0;
                PickleSpitTwo.GetComponent<ParticleSystem> ().time = 0;
            }

            void PickleSweatEmitR (float Amounty) {
                int EmitAmounty = Mathf.FloorToInt (Amounty);
                PickleSweatR.Emit (EmitAmounty);
            }

            void PickleSweatEmitL (float Amounty) {
                int EmitAmounty = Mathf.FloorToInt (Amounty);
                PickleSweatL.Emit (EmitAmounty);
            }

            void Update () {
            }

        }
