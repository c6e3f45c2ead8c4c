/*
 * Wraps a display-type string and reports which of four known values it holds. Each flag compares
 * one constant with the stored Name using case-sensitive equality, so a null Name makes every flag
 * false.
 */
using System;
using System.Xml.Serialization;

namespace Fenremex.App.Arcade 
{
    [Serializable]
    public class QuestionDisplayType
    {
        public const string catapult_cans = "catapult_cans";
        public const string catapult_boards = "catapult_boards";
        public const string catapult_panels = "catapult_panels";
        public const string calculator = "calculator";

        public QuestionDisplayType(string value)
        {
            Name = value;
        }

        public string Name { get; private set; }
        /// <summary>
        /// True for any of the three catapult variants, and false for calculator or any
        /// unrecognized name.
        /// </summary>
        public bool isCatapult { get { return (isCatapultCans || isCatapultBoards || isCatapultPanels); } }
        public bool isCatapultCans { get { return catapult_cans.Equals(Name); } }
        public bool isCatapultBoards { get { return catapult_boards.Equals(Name); } }
        public bool isCatapultPanels {get { return catapult_panels.Equals(Name); } }
        public bool isCalculator {get { return calculator.Equals(Name); } }
    }
}
