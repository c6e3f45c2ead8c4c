/*
 * Spins its object about the z axis by Rotatespeed degrees every frame, independent of frame time.
 */
using UnityEngine;
namespace Fenremex.App.UI
{
    public class Rotator : MonoBehaviour
    {
        public float Rotatespeed = 5f;

        void Update()
        {
            transform.Rotate(new Vector3(0f, 0, 1), Rotatespeed);
        }
    }
}
