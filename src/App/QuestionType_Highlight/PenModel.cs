/*
 * Pairs a display color with the name that exercise bracket tags use.
 */
using UnityEngine;
using Fenremex.App.Arcade;

namespace Fenremex.App.QuestionType_Highlight
{
    public class PenModel
    {
        public string color_name;
        public Color color;
    }
}
