using UnityEngine;

/// <summary>
/// enum to signal the state of a source-code answer item (basically the answer of the player)
/// </summary>
namespace Fenremex.App.Arcade
{
    public enum AnsweredState
    {
        /// <summary>
        /// empty comes first, so it is 0 and the default of an unassigned field.
        /// </summary>
        empty, selected, correct, incorrect, corrected
    }
}
