/*
 * Three component types with no members; attaching one adds no behaviour beyond marking the object
 * with that type.
 */
using UnityEngine;

namespace Fenremex.App.UI.Paragraph
{
    public class IPODimensionable : MonoBehaviour
    {

    }
    public class IPORectTransformable : MonoBehaviour
    {
    }
    public class IPOTextable : MonoBehaviour
    {
    }
}
