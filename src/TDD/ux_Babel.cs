/*
 * Test component that, on Start, puts the string Babel returns for the about-screen text into an
 * assigned Text, checking translation lookup inside a scene.
 */
using Fenremex.Core;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Binder;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.TDD
{
    public class ux_Babel :
        MonoBehaviourV2
    {
        [Inject]
        Babel babel;

        public Text _text;

        // Use this for initialization
        void Start()
        {
            _text.text = babel.GetText("About Fenremex");
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
