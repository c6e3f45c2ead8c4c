/*
 * Shows calculator questions and collects remainder answers. QuestionController picks either the
 * Division question field or the standard one for each model. DivisionQuestionFieldController
 * splits a question into two operands around an operator. Part parses each operand into a whole
 * number and a fraction, and DivisionSubPartModel carries those values to the
 * DivisionSubPartController widgets. Colors are shared through the question-color bus topic: a
 * correct answer publishes a skin that the background and every subscribed sub part apply, and
 * each new question resets them first. RemainderAnswerInputController joins a quotient field and a
 * remainder field into one answer string.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;
using Fenremex.App.UI;
using Fenremex.Core.Logging;
using System;
using System.Linq;

namespace Fenremex.App.Calculator {
    /// <summary>
    /// This class handles the question field context when the calculator is
    /// in Division mode. There is no model for this view. The ApplyModel() function
    /// handles setting the division view on the question field.
    /// </summary>
    public class DivisionQuestionFieldController : MonoBehaviourV2, iQuestionFieldController {

        /// <summary>
        /// The three sub part widgets show the left operand, the right operand and the answer; each
        /// one lays out a value as a whole part beside a stacked fraction.
        /// </summary>
        [InjectComponent("leftDivision")]
        DivisionSubPartController leftDivisionSub = null;

        [InjectComponent("mathChar")]
        Text mathCharacter = null;

        [InjectComponent("rightDivision")]
        DivisionSubPartController rightDivisionSub = null;

        /// <summary>
        /// Shows the "=" between the question and the answer; its start-up color serves as the
        /// neutral color for both this text and the operator text.
        /// </summary>
        [InjectComponent("isSign")]
        Text isSign = null;

        [InjectComponent("answer")]
        DivisionSubPartController answerDivisionSub = null;

        [Inject]
        SkinSetData skinData = null;

        // Colors
        Color originalColor;

        //Placeholders for operator splitting
        char[] eq_chars = { '+', '-', 'x' };

        protected override void AfterAwake() {
            // ApplyModel restores this color on isSign and mathCharacter after a correct answer
            // has recolored them.
            originalColor = isSign.color;
        }

        /// <summary>
        /// Resets colors, hides the answer and splits the question around its operator. For "1
        /// 1/2+2 3/4=", the trailing '=' is trimmed and '+' is found. The two operands "1 1/2" and
        /// "2 3/4" then become whole 1 with 1/2 and whole 2 with 3/4. The question must contain an
        /// operator character: with none, Split returns a single element and elements[1] throws.
        /// </summary>
        public void ApplyModel(string question) {
            // reset the values of the sub widgets.
            leftDivisionSub.Reset();
            rightDivisionSub.Reset();
            answerDivisionSub.Reset();
            isSign.color = originalColor;

            // setup the view
            isSign.text = "=";
            // The answer widget stays hidden until ShowCorrectAnswer or ShowIncorrectAnswer fills
            // it.
            answerDivisionSub.gameObject.SetActive(false);

            // remove any lingering equal signs. 
            question = question.Trim('=');

            //determine which operator we're looking for
            char math_char = getEquationalChar(question);
            // Splits on every operator character; only elements[0] and elements[1] are read below.
            string[] elements = question.Split(eq_chars);

            //format as string and draw the equation operator to the screen
            mathCharacter.color = originalColor;
            mathCharacter.alignment = TextAnchor.MiddleCenter;
            mathCharacter.text = math_char.ToString();

            // create the parts objects
            Part left_part = new Part(elements[0]);
            Part right_part = new Part(elements[1]);

            // model the data out to the sub widgets.
            leftDivisionSub.ApplyModel(new DivisionSubPartModel(left_part.first, left_part.second, left_part.third));
            rightDivisionSub.ApplyModel(new DivisionSubPartModel(right_part.first, right_part.second, right_part.third));
        }

        /// <summary>
        /// Recolors the sign and the operator with the correct skin and publishes that skin, so the
        /// background and every subscribed sub part follow. It then shows the answer, parsed by
        /// Part, in the answer widget.
        /// </summary>
        public void ShowCorrectAnswer(string correct_answer) {
            var skin = skinData.NameToSkin("ux_correct");
            isSign.color = skin.button_text;
            mathCharacter.color = skin.button_text;
            bus.Publish("cmd://questiontype/calculator/set-question-color", skin);
            answerDivisionSub.gameObject.SetActive(true);

            Part part = new Part(correct_answer);
            answerDivisionSub.ApplyModel(new DivisionSubPartModel(part.first, part.second, part.third));
        }

        /// <summary>
        /// Publishes nothing. The answer widget is shown and tinted with the skin's panel color,
        /// while the question keeps its current colors.
        /// </summary>
        public void ShowIncorrectAnswer(string correct_answer) {
            var skin = skinData.NameToSkin("ux_correct");
            answerDivisionSub.gameObject.SetActive(true);

            Part part = new Part(correct_answer);
            answerDivisionSub.ApplyModel(new DivisionSubPartModel(part.first, part.second, part.third));
            answerDivisionSub.SetColor(skin.panel);
        }

        public void Disable() {
            gameObject.SetActive(false);
        }

        public void Enable() {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Returns the first of '+', '-' and 'x', checked in that order, that appears anywhere in
        /// the input, or a space when none appears. For "3x-2" it returns '-', because '-' is
        /// checked before 'x'.
        /// </summary>
        public char getEquationalChar(string input) {

            foreach(char elem in eq_chars) {
                if (input.IndexOf(elem) > -1) {
                    return elem;
                }
            }
            return ' ';
        }

    }

    /// <summary>
    /// Object for part spaces.
    /// Expected values are either:
    /// 1/3, 1 1/3, 3, 
    /// </summary>
    public class Part  {
        /// <summary>
        /// first holds the whole part, or the whole token when there is no space-separated
        /// fraction; second and third hold the numerator and denominator.
        /// </summary>
        public string first;
        public string second;
        public string third;
        /// <summary>
        /// Traces: "1 1/3" gives first "1", second "1", third "3"; "3" gives first "3" and leaves
        /// second and third null.
        /// </summary>
        public Part(string part) {
            string s = string.Empty;
            char[] arraytem = { ' ' };
            // Splitting on the ordinary space with empty entries removed turns "1 1/3" into ["1",
            // "1/3"] and " 3 " into ["3"].
            string[] subpart = part.Split(arraytem, StringSplitOptions.RemoveEmptyEntries);
            // Trimming whitespace, which includes the non-breaking space, matters only for the
            // branch below: a leading or trailing space there would otherwise produce empty split
            // entries.
            part = part.TrimStart((char[])null);
            part = part.TrimEnd((char[])null);
            if (subpart.Length > 1) {
                first = subpart[0];
                s = subpart[1];
            } else {
                // A value with a non-breaking space between the whole part and the fraction
                // arrives here as one token. Splitting on all whitespace then separates it into
                // "1" and "1/3".
                if (part.IndexOf('\u00A0') > -1 && part.IndexOf("/") > -1) {
                    var map_nbsp = part.Split((char[])null);
                    first = map_nbsp[0];
                    s = map_nbsp[1];
                } else {
                    // A lone token such as "3" or "1/3" is kept unchanged in first. Returning here
                    // leaves second and third null, so the model shows no fraction.
                    first = subpart[0];
                    return;
                }
            }
            // s must contain '/': "1/3" gives second "1" and third "3", and without a slash
            // dividedsubpart[1] throws.
            string[] dividedsubpart = s.Split('/');
            second = dividedsubpart[0];
            third = dividedsubpart[1];
        }
    }
    /// <summary>
    /// this class handles the individual parts of the division equation
    /// </summary>
    public class DivisionSubPartController : MonoBehaviourV2 {

        [InjectComponent("left_whole")]
        Text leftWholeText;

        [InjectComponent("right_top")]
        Text rightTopText;

        [InjectComponent("right_bottom")]
        Text rightBottomText;

        // recurring members
        public GameObject div_holder;
        public GameObject whole_holder;
        public Image divideBar;
        /// <summary>
        /// Set in AfterAwake from the whole-part text; Reset returns all three texts and the bar to
        /// it.
        /// </summary>
        public Color originalColor;

        /// <summary>
        /// Captures the start-up text color and puts "0" placeholders in all three texts. The
        /// numerator sits at the bottom of its box and the denominator at the top of its box, so
        /// the two face each other.
        /// </summary>
        protected override void AfterAwake() {
            originalColor = leftWholeText.color;
            leftWholeText.alignment = TextAnchor.MiddleLeft;
            leftWholeText.resizeTextForBestFit = true;
            leftWholeText.text = "0";

            rightTopText.alignment = TextAnchor.LowerCenter;
            rightTopText.resizeTextForBestFit = true;
            rightTopText.text = "0";

            rightBottomText.alignment = TextAnchor.UpperCenter;
            rightBottomText.resizeTextForBestFit = true;
            rightBottomText.text = "0";
        }

        /// <summary>
        /// Runs for the question-color topic, so one publish from ShowCorrectAnswer recolors every
        /// sub part to the skin's button text color.
        /// </summary>
        [Subscribe("cmd://questiontype/calculator/set-question-color")]
        public void SetSkin(SkinModel skin) {
            SetColor(skin.button_text);
        }

        public void SetColor(Color color) {
            leftWholeText.color = color;
            rightTopText.color = color;
            rightBottomText.color = color;
            divideBar.color = color;
        }

        /// <summary>
        /// Copies the model's texts and alignment and turns each holder on or off. Colors are left
        /// unchanged, so callers reset or set them separately.
        /// </summary>
        public void ApplyModel(DivisionSubPartModel model) {
            // apply the text values and alignments
            leftWholeText.text = model.whole;
            leftWholeText.alignment = model.whole_alignment;

            // show or hide the holders depending on what data we have
            whole_holder.SetActive(model.show_whole);
            div_holder.SetActive(model.show_div);

            rightTopText.text = model.top_div;
            rightBottomText.text = model.bottom_div;
        }

        /// <summary>
        /// Changes colors only; the texts stay until the next ApplyModel.
        /// </summary>
        public void Reset() {
            // reset to original color
            SetColor(originalColor);
        }
    }

    /// <summary>
    /// the model for the division sub widgets.
    /// </summary>
    public class DivisionSubPartModel {
        /// <summary>
        /// Shared instance built by the empty constructor: both show flags are false and all three
        /// strings are null.
        /// </summary>
        public static DivisionSubPartModel Null = new DivisionSubPartModel();
        // these are used to determine what to show
        public bool show_whole { get; private set; }
        public bool show_div { get; private set; }
        // alignment. 
        // if there is a fraction, then it's Left aligned
        // if there is no fraction, it's center.
        public TextAnchor whole_alignment { get; private set; }
        // values;
        public string whole, top_div, bottom_div;

        // initializes as empty
        public DivisionSubPartModel() { }

        // Creates based of all 3 segments of this division widget
        public DivisionSubPartModel(string whole, string top_div, string bottom_div) {
            if (!string.IsNullOrEmpty(whole)) {
                show_whole = true;
            }
            this.whole = whole;


            // Either fraction part on its own shows the fraction holder and moves the whole part
            // to the left. For example, ("1", "1", "3") shows both with MiddleLeft, while ("3",
            // null, null) shows only the whole part, centered.
            if (!string.IsNullOrEmpty(top_div) || !string.IsNullOrEmpty(bottom_div)) {
                show_div = true;
                whole_alignment = TextAnchor.MiddleLeft;
            } else {
                whole_alignment = TextAnchor.MiddleCenter;
            }
            this.top_div = top_div;
            this.bottom_div = bottom_div;
        }
    }

    /// <summary>
    /// Owns the division and standard question fields plus the background image, and activates one
    /// field per model.
    /// </summary>
    public class QuestionController : MonoBehaviourV2 {

        public Image backgroundColor;

        [InjectComponent("question_field_division")]
        iQuestionFieldController _questionFieldController_Division = null;

        [InjectComponent("question_field_standard")]
        iQuestionFieldController _questionFieldController_Standard = null;

        public iQuestionFieldController questionFieldController {
            get {
                return _questionFieldController;
            }
            set {
                _questionFieldController = value;
            }
        }

        iQuestionFieldController _questionFieldController;

        SkinModel originalSkin;

        /// <summary>
        /// Keeps the background's start-up color as the panel of a skin, so that ApplyModel can
        /// undo an earlier correct-answer recolor through SetSkin.
        /// </summary>
        protected override void AfterAwake() {
            originalSkin = new SkinModel();
            originalSkin.panel = backgroundColor.color;
        }

        /// <summary>
        /// Both fields are disabled before the chosen one is enabled, so only the field matching
        /// the model stays active. Any state other than Division uses the standard field.
        /// </summary>
        public void ApplyModel(AdaptiveMathCalculatorModel model) {
            SetSkin(originalSkin);

            _questionFieldController_Division.Disable();
            _questionFieldController_Standard.Disable();

            if (model.questionType == AdaptiveMathCalculatorModel.CalculatorState.Division) {
                questionFieldController = _questionFieldController_Division;
            } else {
                questionFieldController = _questionFieldController_Standard;
            }
            questionFieldController.Enable();
            questionFieldController.ApplyModel(model.question);
        }

        /// <summary>
        /// Also runs for the question-color topic and uses the published skin's panel color as the
        /// background.
        /// </summary>
        [Subscribe("cmd://questiontype/calculator/set-question-color")]
        public void SetSkin(SkinModel skin) {
            if (backgroundColor != null) {
               backgroundColor.color = skin.panel;
            }
        }
    }

    /// <summary>
    /// Answer input with two fields, one for the quotient and one for the remainder, joined into
    /// one answer string.
    /// </summary>
    public class RemainderAnswerInputController : MonoBehaviourV2, iAnswerInputController {
        [InjectComponent("inputField_left")]
        nonTypingInputField _inputField_left = null;

        [InjectComponent("inputField_right")]
        nonTypingInputField _inputField_right = null;

        /// <summary>
        /// The field chosen last, whether by SelectFirst, by Enable or by the selection topic.
        /// </summary>
        nonTypingInputField _selectedInputfield;

        public nonTypingInputField inputField {
            get {
                return _selectedInputfield;
            }
            set {
                _selectedInputfield = value;
            }
        }

        [InjectComponent("text_center")]
        Text text_center = null;

        [Inject]
        SkinSetData skinData = null;

        // initialize
        public void ClearAll() {
            _inputField_left.SetText(string.Empty);
            _inputField_right.SetText(string.Empty);
        }

        /// <summary>
        /// Publishes the selection topic first so each field hides its outline, then outlines the
        /// left field and makes it current.
        /// </summary>
        public void SelectFirst() {
            bus.Publish("cmd://questiontype/calculator/select-inputfield");
            _inputField_left.Select();
            inputField = _inputField_left;
        }

        /// <summary>
        /// Joins both fields with " r. ": "7" and "2" give "7 r. 2", and two empty fields still
        /// give the separator.
        /// </summary>
        public string GetAnswer() {
            return (_inputField_left.text + " r. " + _inputField_right.text);
        }

        public void ShowIncorrectAnswer() {
            SkinModel incorrect_skin = skinData.NameToSkin("ux_incorrect");
            _inputField_left.SetSkin(incorrect_skin);
            _inputField_right.SetSkin(incorrect_skin);
        }

        public void Disable() {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Clears both fields and restores their colors, then outlines the left field and makes it
        /// current.
        /// </summary>
        public void Enable(string answer) {
            _inputField_left.Reset();
            _inputField_right.Reset();
            inputField = _inputField_left;
            inputField.Select();

            gameObject.SetActive(true);
        }

        protected override void AfterAwake() {
            ClearAll();
            text_center.alignment = TextAnchor.MiddleCenter;
            text_center.text = "R.";
        }

        /// <summary>
        /// Receives the field that a nonTypingInputField publishes when tapped and makes it the
        /// current field.
        /// </summary>
        [Subscribe("cmd://questiontype/calculator/select-inputfield")]
        public void OnInputFieldSelected(nonTypingInputField inputField) {
            this.inputField = inputField;
        }
    }
}
