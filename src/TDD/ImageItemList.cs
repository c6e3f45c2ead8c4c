using System.Collections.Generic;
using UnityEngine;

namespace Fenremex.TDD
{
    /// <summary>
    /// Local sprites by name, so test harnesses can stand a name in for an image download.
    /// </summary>
    [CreateAssetMenu(fileName = "ImageItemList", menuName = "TestData/Images", order = 105)]
    public class ImageItemList : ScriptableObject
    {
        public List<ImageItem> imageItems = new List<ImageItem>();

        /// <summary>
        /// Returns null for a name that is not in the list.
        /// </summary>
        public Sprite NameToSprite(string name)
        {
            ImageItem item = imageItems.Find(x => x.name == name);
            return item == null ? null : item.sprite;
        }
    }
}
