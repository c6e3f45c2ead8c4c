/*
 * Puts eight referenced objects (the camera, its parent, four cans, the table and the rock) back
 * to their stored start pose by calling ResetObject on each one's StoreAndReset. Each referenced
 * object needs that component, since GetComponent returns null otherwise.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
    public class DemoReset : MonoBehaviour
    {
        public GameObject cam;
        public GameObject cameraparent;
        public GameObject can;
        public GameObject can2;
        public GameObject can3;
        public GameObject can4;
        public GameObject table;
        public GameObject rock;

        public void ResetDemo()
        {
            // Writes "reset" to the console before the objects are restored.
            print("reset");
            cam.GetComponent<StoreAndReset>().ResetObject();
            cameraparent.GetComponent<StoreAndReset>().ResetObject();
            can.GetComponent<StoreAndReset>().ResetObject();
            can2.GetComponent<StoreAndReset>().ResetObject();
            can3.GetComponent<StoreAndReset>().ResetObject();
            can4.GetComponent<StoreAndReset>().ResetObject();
            table.GetComponent<StoreAndReset>().ResetObject();
            rock.GetComponent<StoreAndReset>().ResetObject();
        }
    }
}
