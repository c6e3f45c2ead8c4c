/*
 * Asset holding a list of SkinModel entries, indexed by name when the asset is enabled. NameToSkin
 * looks a name up and falls back to the skin named by kDefaultSkin.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Fenremex.Core.IOC;

namespace Fenremex.App.UI
{
    [CreateAssetMenu(fileName = "SkinSetData", menuName = "Fenremex/SkinSetData", order = 102)]
    public class SkinSetData : ScriptableObject
    {
        private const string kDefaultSkin = "azure";

        public SkinModel[] skins;
        private Dictionary<string, SkinModel> _skins;

        void OnEnable()
        {
            if (skins != null)
            {
                // Names must be unique, since ToDictionary throws on a repeated key. With no skins
                // array the lookup stays null and NameToSkin returns null.
                _skins = skins.ToDictionary(x => x.name);
            }
        }

        public SkinModel NameToSkin(string name)
        {
            if (_skins == null)
                return null;

            if (name == null)
                name = kDefaultSkin;

            // A null or unknown name resolves to the default skin when present, otherwise to null.
            if (_skins.ContainsKey(name))
            {
                return _skins[name];
            }
            if (_skins.ContainsKey(kDefaultSkin))
            {
                return _skins[kDefaultSkin];
            }
            return null;
        }
    }

}
