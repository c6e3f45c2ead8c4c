/*
 * Holds a fixed list of nine human-readable change notes in a static class that has no methods,
 * for other code to read directly.
 */
namespace Fenremex {
    public static class ChangelogGenerated {
        /// <summary>
        /// The readonly modifier fixes only which array the field refers to, so callers can still
        /// replace individual entries.
        /// </summary>
        public static readonly string[] changeLog = new string[]{"Send spinner analytics from any screen", "Replaced timer with Monobehaviour.Invoke due to threading issues", "Send metric when spinner is displayed for x seconds", "Stat signals names changes.", "Translation files updated", "StatSpinner class added", "Class renamed LiveBattleLogStatsModel.cs -> LogStatsModel.cs", "Translation update", "set the header title in leader board screen"};
    }
}
