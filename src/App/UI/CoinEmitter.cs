/*
 * Exposes the particle system that Jackpot emits coins from.
 */
using UnityEngine;

namespace Fenremex.App.UI
{
    public class CoinEmitter : MonoBehaviour
    {
        public ParticleSystem coinParticleSystem;

    }
}
