/*
 * Header data with a single title, and a behaviour that writes that title into an inspector-set
 * Text.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.UI;
using Fenremex.Core.UI.Model;

namespace Fenremex.App.UI
{
    /// <summary>
    /// Models
    /// </summary>
    [System.Serializable]
    public class HeaderModel{

        public string title;
    }

    /// <summary>
    /// Behaviour
    /// </summary>
    public class Header : MonoBehaviour {

        public Text _title;

        public void ApplyModel(HeaderModel model){
            // Throws on a null model; a null title leaves the Text empty.
            _title.text = model.title;
        }
    }
}
