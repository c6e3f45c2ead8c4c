/*
 * One name-to-sprite pair; ImageItemList.NameToSprite matches on name exactly.
 */
using System;
using UnityEngine;

namespace Fenremex.TDD
{
    [Serializable]
    public class ImageItem
    {
        public string name;
        public Sprite sprite;
    }
}
