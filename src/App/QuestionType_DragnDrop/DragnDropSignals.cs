namespace Fenremex.App.QuestionType_DragnDrop
{
    /// <summary>
    /// Bus command names for drag events and sound effect ids for drag and drop feedback.
    /// </summary>
    public class DragnDropSignals
    {
        public const string DRAGGABLEDROPPED = "cmd://dragndrop-question/draggable-dropped";
        public const string STARTDRAG = "cmd://dragndrop-question/start-drag";
        public const string DRAGGING = "cmd://dragndrop-question/dragging";

        public const string drop_end = "sfx://dnd-question/drop-end";
        public const string pick_up = "sfx://dnd-question/pick-up";
        public const string drop_start = "sfx://dnd-question/drop-start";
        /// <summary>
        /// This id is matched as written, so it must agree with the registered sound name.
        /// </summary>
        public const string slot_lightup = "sfx://dnd-question/slot-lighup";
        public const string correct = "sfx://dnd-question/correct";
        public const string incorrect = "sfx://dnd-question/incorrect";
        public const string corrected = "sfx://dnd-question/corrected";
    }
}
