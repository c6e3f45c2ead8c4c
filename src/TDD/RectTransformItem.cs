/*
 * One named RectTransform; RectTransformsProvider binds target under name in the main object
 * graph.
 */
using System;
using UnityEngine;

namespace Fenremex.TDD
{
    [Serializable]
    public class RectTransformItem
    {
        public string name;
        public RectTransform target;
    }
}
