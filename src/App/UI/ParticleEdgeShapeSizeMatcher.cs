/*
 * Sets the particle system's shape radius to its RectTransform's width once, at Start.
 */
using UnityEngine;

namespace Fenremex.App.UI
{
    public class ParticleEdgeShapeSizeMatcher : MonoBehaviour
    {
        private void Start()
        {
            RectTransform rectTransform = GetComponent<RectTransform>();
            ParticleSystem particleSystem = GetComponent<ParticleSystem>();
            ParticleSystem.ShapeModule shapeModule = particleSystem.shape;
            ParticleSystem.ShapeModule attractorparticleSystem = particleSystem.shape;
            // Unity's ShapeModule writes through to the particle system, so setting the radius on
            // this local struct takes effect.
            attractorparticleSystem.radius = rectTransform.rect.width;
        }
    }
}
