/*
 * Asset holding button models as test data, made through the TestData/Buttons menu; unlike the
 * image and audio sets it has no lookup by name.
 */
using System.Collections.Generic;
using Fenremex.App.UI;
using UnityEngine;

namespace Fenremex.TDD
{
    [CreateAssetMenu(fileName = "ButtonWithOptionalIconModelSet", menuName = "TestData/Buttons", order = 107)]
    public class ButtonWithOptionalIconModelSet : ScriptableObject
    {
        public List<ButtonWithOptionalIconModel> buttonItems = new List<ButtonWithOptionalIconModel>();
    }
}
