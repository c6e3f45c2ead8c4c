/*
 * The sprite and text shown in a notification banner.
 */
using UnityEngine;

namespace Fenremex.App.NotificationMessage
{
    [System.Serializable]
    public class NotificationMessageUIModel
    {
        public Sprite sprite;
        public string message;
    }
}
