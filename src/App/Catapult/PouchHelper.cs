/*
 * Exposes a lookatme GameObject field; its LateUpdate has an empty body.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
    public class PouchHelper : MonoBehaviour
    {
        public GameObject lookatme;

        void LateUpdate()
        {
        }
    }
}
