/*
 * Emits a burst from the first particle system and, if a second one is assigned, from that one
 * too, each with its own count.
 */
using UnityEngine;
namespace Fenremex.App.UI
{
    public class particlehelper : MonoBehaviour
    {
        public ParticleSystem Parsnip;
        public ParticleSystem Parsnip2;
        public int Parsnipamount;
        public int Parsnipamount2;

        public void Kickparticles()
        {
            Parsnip.Emit(Parsnipamount);
            if (Parsnip2 != null)
            {
                Parsnip2.Emit(Parsnipamount2);
            }
        }
    }
}
