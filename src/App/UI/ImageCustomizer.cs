/*
 * At Start, copies the color of the nearest TextData on this object or its parents onto this
 * object's Image, once; later color changes are not followed.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Fenremex.App.UI
{
    public class ImageCustomizer : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            TextData parentTD = gameObject.GetComponentInParent<TextData>();
            if (parentTD != null)
            {
                Image img = gameObject.GetComponent<Image>();

                img.color = parentTD.color;
            }
        }
    }
}
