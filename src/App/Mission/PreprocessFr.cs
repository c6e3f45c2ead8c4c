using System;
using System.Text.RegularExpressions;

namespace Fenremex.App.Mission
{
    /// <summary>
    /// French typographic adjustments applied to question text.
    /// </summary>
    public static class PreprocessFr
    {
        public static string Preprocess(string input)
        {
            input = ApplyNonBreakingSpacesConstraint(input);

            return input;
        }

        private static string ApplyNonBreakingSpacesConstraint(string input)
        {
            var careThua = "« (.*?) »";
            return Regex.Replace(input, careThua, m => string.Format ("{0}{1}{2}", "«\u00A0", m.Groups[1], "\u00A0»"));
        }
    }
}
