/*
 * Scrolls the material's main texture horizontally at speed offset units per second, in edit mode
 * too.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
    [ExecuteInEditMode]
    public class TextureScroller : MonoBehaviour
    {
        public float speed;
        private float savedTime;
        private float scrollDistance;

        public void Start()
        {
            savedTime = Time.time;
        }


        public void FixedUpdate()
        {
            scrollDistance = speed * (Time.time - savedTime);

            // With speed 0.5, the offset grows to about 1 over 2 s. The step that passes 1 still
            // applies that value, and the reset makes the next step start near 0.
            if (Mathf.Abs(scrollDistance) > 1.0f)
            {
                savedTime = Time.time;
            }

            // Accessing material gives this renderer its own material copy, so other renderers
            // using the same material do not scroll.
            gameObject.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(scrollDistance, 0);
        }
    }
}
