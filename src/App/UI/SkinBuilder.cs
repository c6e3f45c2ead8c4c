/*
 * Pushes a SkinModel onto ISkinable components. For parent_skinable entries the skin goes to the
 * first child of each target, and for direct_skinable entries to the target itself. Awake applies
 * the inspector skin, enabled.
 */
using UnityEngine;
using Fenremex.Core.Logging;
using Fenremex.Core;
using Fenremex.Core.IOC;

namespace Fenremex.App.UI
{
    public class SkinBuilder : MonoBehaviour
    {
        public SkinModel skin;
        SkinModel _skin;

        public SkinBuilderItem[] parent_skinable;
        public SkinBuilderItem[] direct_skinable;

        void Awake()
        {
            ApplySkin(null, true);
        }

        public void ApplySkin(SkinModel model, bool enabled)
        {
            // A null model falls back to the inspector-assigned skin.
            _skin = (model == null) ? skin : model;
            for (int i = 0; i < parent_skinable.Length; i++)
            {
                SkinBuilderItem m = parent_skinable[i];
                // Each parent entry's target must have at least one child. Entries with a null
                // target or without an ISkinable component are skipped.
                ISkinable child = m.target != null ? m.target.GetChild(0).GetComponent<ISkinable>() : null;
                if (m.target != null && child != null)
                {
                    m.target.GetChild(0).GetComponent<ISkinable>().ApplySkin(_skin, enabled);
                }
            }

            for (int i = 0; i < direct_skinable.Length; i++)
            {
                SkinBuilderItem m = direct_skinable[i];
                ISkinable component = m.target != null ? m.target.GetComponent<ISkinable>() : null;
                if (m.target != null && component != null)
                {
                    component.ApplySkin(_skin, enabled);
                }
            }
        }
    }

    [System.Serializable]
    public class SkinBuilderItem
    {
        public string name;
        public RectTransform target;
    }
}
