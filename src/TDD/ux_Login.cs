/*
 * Component whose Start and Update hooks are empty, so it does nothing at runtime.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Fenremex.TDD
{
    public class ux_Login : MonoBehaviour
    {

        void Start()
        {
        }

        void Update()
        {

        }
    }
}
