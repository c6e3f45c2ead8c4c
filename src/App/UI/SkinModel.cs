/*
 * A ScriptableObject asset, creatable from the asset menu, that holds the panel, progress-bar and
 * button colors used by skinned UI.
 */
using UnityEngine;
using Fenremex.Core.Exceptions;

namespace Fenremex.App.UI
{
    [CreateAssetMenu(fileName ="SkinModel", menuName ="Fenremex/SkinModel", order =103)]
    public class SkinModel : ScriptableObject
    {
        public string name;
        public Color panel;

        //-------progress
        public Color track;
        public Color bar;

        //-------button    
        [Header("Button Styling")] 
        public Color button;
        public Color button_text;
        [ReadOnly] public Color button_down;
        public Color button_down_text;
        public Color button_disabled;
        public Color button_disabled_text;


        /// <summary>
        /// button_down is overwritten with the track color each time the asset is enabled, so it
        /// always mirrors track.
        /// </summary>
        void OnEnable()
        {
            button_down = track;
        }
    }
}
