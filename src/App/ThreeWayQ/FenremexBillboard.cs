using UnityEngine;

namespace Fenremex.App.ThreeWayQ {
    /// <summary>
    /// Basically this script will make it so that the 
    /// object will always look at the camera
    /// A billboard is a simple 2D object that always rotates 
    /// to face the camera.It’s a good way 
    /// to add a the information text to a 3D scene.
    /// </summary>
    public class FenremexBillboard : MonoBehaviour
    {
        /// <summary>
        /// When true, the camera's x and z are mirrored through the origin before the look-at, so
        /// the object faces the opposite way.
        /// </summary>
        public bool isFlipped;
        
        private Camera target;
        private int sign = 1;
        
        private void Start()
        {
            // Needs a GameObject named exactly "3D Camera" with a Camera component at Start.
            target = GameObject.Find("3D Camera").GetComponent<Camera>();
            
            
            if (isFlipped)
            {
                sign = -1;
            }
            
            else {
                sign = 1;
            }
        }

        private void Update()
        {
            if (target != null)
            {
                // The object's own y is used, so it turns only about the vertical axis and stays
                // upright.
                gameObject.transform.LookAt(new Vector3(sign*target.transform.position.x, gameObject.transform.position.y, sign*target.transform.position.z), Vector3.up);
            }
        }
    }
}
