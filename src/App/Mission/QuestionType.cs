/*
 * Closed set of question kinds, with one static instance per kind, compared by reference.
 * FromApiQType folds the many API question_type strings onto these instances, and the is- flags
 * group the instances for callers. Preprocess, for example, uses isOpen to decide whether to mark
 * a preferred answer. An instance's Name is its own label and need not equal the API string that
 * maps to it.
 */
namespace Fenremex.App.Mission
{
    public class QuestionType
    {
        /// <summary>
        /// Private, so the static fields below are the only instances; that is what lets the flags
        /// compare with ==.
        /// </summary>
        QuestionType(string name)
        {
            Name = name;
        }

        public static readonly QuestionType unknown = new QuestionType ("unknown");
        public static readonly QuestionType selectImageAnswer = new QuestionType ("select_image_answer");
        public static readonly QuestionType dragAndDrop = new QuestionType ("draganddrop");
        public static readonly QuestionType selectTextAnswer = new QuestionType ("select_text_answer");
        public static readonly QuestionType multiselectTextAnswer = new QuestionType ("multiselect_text_answer");
        public static readonly QuestionType open = new QuestionType ("open");
        public static readonly QuestionType puzzle = new QuestionType ("puzzle");
        public static readonly QuestionType fillInTheBlanks = new QuestionType ("fillInTheBlanks");
        public static readonly QuestionType memory = new QuestionType ("memory");
        public static readonly QuestionType videoshow = new QuestionType ("videoshow");
        public static readonly QuestionType coloringPicture = new QuestionType ("coloringpicture");
        public static readonly QuestionType bubblePopper = new QuestionType ("extrememultiselect");
		public static readonly QuestionType highlight = new QuestionType ("highlight");


        /// <summary>
        /// Example: the API string "select" maps to selectTextAnswer, whose Name is
        /// "select_text_answer". fillInTheBlanks keeps the mixed-case Name "fillInTheBlanks", while
        /// its API string is lowercase.
        /// </summary>
        public string Name { get; private set; }

        public bool isSelect { get { return this == QuestionType.selectImageAnswer || this == QuestionType.selectTextAnswer; } }
        public bool isMultiSelect { get { return this == QuestionType.multiselectTextAnswer; } }
        /// <summary>
        /// Basic covers the two single selects, multiselect and open, and no other kind.
        /// </summary>
        public bool isBasic { get { return this == QuestionType.selectImageAnswer || this == QuestionType.selectTextAnswer || this == QuestionType.multiselectTextAnswer || this == QuestionType.open; } }
        public bool isOpen { get { return this == QuestionType.open;} }
        /// <summary>
        /// Text excludes selectImageAnswer, so it is true only for the two text-answer selects.
        /// </summary>
        public bool isText { get { return this == QuestionType.selectTextAnswer || this == QuestionType.multiselectTextAnswer; } }
        public bool isPuzzle { get { return this == QuestionType.puzzle; } }
        public bool isDragAndDrop { get { return this == QuestionType.dragAndDrop; } }
        public bool isFillInTheBlanks { get { return this == QuestionType.fillInTheBlanks; } }
        public bool isMemory { get { return this == QuestionType.memory; } }
        public bool isVideoshow { get { return this == QuestionType.videoshow; } }
        public bool isColoringPicture { get { return this == QuestionType.coloringPicture; } }
        public bool isBubblePopper { get { return this == QuestionType.bubblePopper; } }
		public bool isHighlight { get { return this == QuestionType.highlight; } }



        /// <summary>
        /// Exact, case-sensitive match on the API string. Any unlisted value, including null, gives
        /// unknown rather than an exception.
        /// </summary>
        public static QuestionType FromApiQType(string name)
        {
            switch (name)
            {
                // Both image-answer variants map to selectImageAnswer.
                case "textquestionimageanswerselect":
                case "imagequestionimageanswerselect":
                    return QuestionType.selectImageAnswer;
                // Five API strings, including the plain "open", all map to open, so every variant
                // gets Preprocess's preferred-answer handling.
                case "textorimagequestiontextansweropen":
                case "imagequestionnumberansweropen":
                case "textorimagequestionnumberansweropen":
                case "openwithextraimage":
                case "open":
                    return QuestionType.open;
                // The video and extra-image select variants share selectTextAnswer with plain
                // select.
                case "selectwithvideo":
                case "selectwithextraimage":
                case "select":
                    return QuestionType.selectTextAnswer;
                case "multiselectwithextraimage":
                case "multiselect":
                    return QuestionType.multiselectTextAnswer;
                case "textquestiondraganddrop":
                    return QuestionType.dragAndDrop;
                case "puzzle":
                    return QuestionType.puzzle;
                case "fillintheblanks":
                    return QuestionType.fillInTheBlanks;
                case "memory":
                // Both memory and matching return the memory instance.
                case "matching":
                    return QuestionType.memory;
                case "videoshow":
                    return QuestionType.videoshow;
                case "coloringpicture":
                    return QuestionType.coloringPicture;
                // extrememultiselect maps to bubblePopper, not to multiselectTextAnswer.
                case "extrememultiselect":
                    return QuestionType.bubblePopper;
                case "highlight":
                    return QuestionType.highlight;
            }
            return QuestionType.unknown;
        }
    }
}
