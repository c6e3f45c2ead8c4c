/*
 * Holds the bus addresses shared by the memory question. The cmd_ strings are the signals that its
 * cards, animations and action button publish and that MemoryQuestionManager subscribes to. The
 * sfx_ strings are sound names sent in the payload of the audio play commands.
 */
namespace Fenremex.App.QuestionType_Memory
{
    public class MemoryQuestionSignals
    {
        public const string cmd_Card_Potential_Flip = "cmd://memory-question/card-potential/flip";
        public const string cmd_Show_Card_Ended = "cmd://memory-question/card/show/ended";
        public const string cmd_Hide_Card_Ended = "cmd://memory-question/card/hide/ended";
        public const string cmd_Win_Animated_End = "cmd://memory-question/animation/win/ended";
        public const string cmd_Show_Collected_Cards = "cmd://memory-question/cards/show-collected";
        public const string cmd_Fly_Center_End = "cmd://memory-question/animation/fly-to-center/end";

        public const string sfx_First_Flip = "sfx://memory-question/first-flip-sound";
        public const string sfx_Second_Flip = "sfx://memory-question/second-flip-sound";
        public const string sfx_Correct_Flip = "sfx://memory-question/correct-flip-sound";
        public const string sfx_Incorrect_Flip = "sfx://memory-question/incorrect-flip-sound";
        public const string sfx_Flip_Loop = "sfx://memory-question/flip-loop";
        public const string sfx_Start_Chime = "sfx://memory-question/start-chime";
    }
}
