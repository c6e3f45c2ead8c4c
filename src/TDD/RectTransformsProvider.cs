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
        public RectTransformItem[] slots;

        /// <summary>
        /// Binds in Start, not Awake, because the slots are filled in after AddComponent.
        /// </summary>
        void Start()
        {
            foreach (RectTransformItem slot in slots)
            {
                ObjectGraph.main.Bind(slot.name, slot.target);
            }
        }
    }
}
