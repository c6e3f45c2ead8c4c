using Fenremex.Core.IOC;
using UnityEngine;

namespace Fenremex.TDD
{
    /// <summary>
    /// Puts named RectTransforms, e.g. "go://ui-target", into the main object graph, so that
    /// [Inject("go://...")] members and screen builders find them.
    /// </summary>
    public class RectTransformsProvider : MonoBehaviour
    {
        private RectTransformItem[] _slots;

        /// <summary>
        /// Binds as the slots are set, right after AddComponent, so that the scene's objects that
        /// wake after it find them in their own Awake.
        /// </summary>
        public RectTransformItem[] slots
        {
            get
            {
                return _slots;
            }
            set
            {
                _slots = value;
                foreach (RectTransformItem slot in value)
                {
                    ObjectGraph.main.Bind(slot.name, slot.target);
                }
            }
        }
    }
}
