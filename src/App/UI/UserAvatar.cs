/*
 * Shows a sprite through the Image's overrideSprite, leaving its own sprite field unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.UI
{
    public class UserAvatar : MonoBehaviour
    {
        public Image avatar;

        public void ApplyModel(Sprite sprite)
        {
            avatar.overrideSprite = sprite;
        }
    }
}
