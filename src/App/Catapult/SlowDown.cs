using UnityEngine;

namespace Fenremex.App.Catapult
{
    public class SlowDown : MonoBehaviour
    {
        public float Slowscale;

        // Use this for initialization
        void Start()
        {
            // Sets the global time scale for the whole game, not just this object; 0 pauses it.
            Time.timeScale = Slowscale;
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
