using System;
using UnityEngine;

namespace Fenremex.TDD
{
    /// <summary>
    /// A named prefab, e.g. one entry of a demo menu.
    /// </summary>
    [Serializable]
    public class SimpleBuilderItem
    {
        public string name;
        public GameObject prefab;
    }
}
