/*
 * Turns question JSON into a HighlightQuestionModel. The exercise string is split into plain
 * segments and bracketed correct segments, and each segment is tokenized into word and separator
 * items. Group ids tie together all tokens of one bracket, while every filler token gets an id of
 * its own. A fixed set of three pens is attached, and their names are what the bracket color tags
 * must match.
 */
using System;
using System.Collections.Generic;
using Fenremex.App.Arcade;
using Fenremex.App.Arcade.Builder;
using Fenremex.Core.IOC;
using UnityEngine;
using Fenremex.App.UI;
using System.Text.RegularExpressions;
using Fenremex.Core;
using Fenremex.App.Arcade.Builder.QuestionTypes;

namespace Fenremex.App.QuestionType_Highlight
{
    public class HighlightQuestionModelBuilder
    {
        [Inject]
        QuestionTextBuilder questionTextBuilder;
        [Inject]
        QuestionImageBuilder questionImageBuilder;
        /// <summary>
        /// Running group id counter; it is reset to 0 at the start of each Build, so ids restart
        /// for every question.
        /// </summary>
        int colorGroupId;

        [Inject]
        public HighlightQuestionModelBuilder()
        {
        }

        public HighlightQuestionModel Build(SimpleJson.JsonObject data)
        {
            colorGroupId = 0;

            HighlightQuestionModel model = new HighlightQuestionModel();
            model.question_text = questionTextBuilder.Build(data);
            model.question_image = questionImageBuilder.Build(data);
            // question_type comes from the text builder's lite data, so it is read only after
            // questionTextBuilder.Build has run.
            model.question_type = questionTextBuilder.lite.question_type;
            string exercise = (string)data["exercise"];

            List<HighlightAnswerModel> preprocessedExercise = PreprocessExercise(exercise);
            List<HighlightAnswerModel> answers = new List<HighlightAnswerModel>();
            foreach (HighlightAnswerModel item in preprocessedExercise)
            {
                answers.AddRange(Refine(item));
            }
            model.answers = answers.ToArray();
            model.pens = GetPens().ToArray();
            return model;
        }

        /// <summary>
        /// List order decides which pen is selected first; the check looks up a pen color by these
        /// color_name values.
        /// </summary>
        List<PenModel> GetPens()
        {
            List<PenModel> list = new List<PenModel>();
            list.Add(new PenModel { color = Color.yellow, color_name = "yellow" });
            list.Add(new PenModel { color = new Color32(255, 156, 248, 255), color_name = "pink" });
            list.Add(new PenModel { color = new Color32(255, 185, 0, 255), color_name = "orange" });
            return list;
        }

        List<HighlightAnswerModel> PreprocessExercise(string exercise)
        {
            string text = exercise;
            List<HighlightAnswerModel> result = new List<HighlightAnswerModel>();
            // Matches one bracketed span with at least one non-bracket character inside, such as
            // [cat|yellow].
            Regex regex = new Regex(@"\[([^\]]+)\]");
            int destIndex = 0;
            int nextSubStrLength = 0;
            int solutionIndex = 0;
            // Each pass emits the plain text before the next bracket, then the bracket as a
            // correct item, and cuts the text past it. For "The [cat|yellow] sat" the result is
            // "The ", then correct "cat" with color yellow, then " sat". A leading bracket gives
            // an empty first plain item.
            while (text.Length > 0)
            {
                Match m = regex.Match(text);
                nextSubStrLength = m.Success ? m.Index : text.Length;
                string subStr = text.Substring(0, nextSubStrLength);
                result.Add(new HighlightAnswerModel { is_correct = false, model = new ContentModel { text = subStr } });
                solutionIndex++;
                if (m.Success)
                {
                    // Text before the first pipe is the word or phrase; the part after the pipe is
                    // the color name.
                    string text2 = m.Value.Trim('[').Trim(']').Split('|')[0];
                    string color = m.Value.Trim('[').Trim(']').Split('|')[1];
                    result.Add(new HighlightAnswerModel { is_correct = true, color = color, model = new ContentModel { text = text2 } });
                    solutionIndex++;
                }
                if (m.Success)
                {
                    destIndex = m.Index + m.Value.Length;
                }
                else
                {
                    destIndex = text.Length;
                }
                // The text always shrinks to what lies past the match, or to empty, so the loop
                // ends.
                text = text.Substring(destIndex);
            }
            return result;
        }

        public List<HighlightAnswerModel> Refine(HighlightAnswerModel item)
        {
            List<HighlightAnswerModel> result = new List<HighlightAnswerModel>();
            WordParser parser = new WordParser();

            List<Word> tokenizedWords = parser.ParseWord(item.model.text);
            // A correct segment takes one id for all of its tokens.
            if (item.is_correct)
            {
                item.colorGroupId = colorGroupId++;
            }
            foreach (Word word in tokenizedWords)
            {
                // A plain segment takes a new id for each token, empty ones included. A
                // three-token filler therefore uses ids 0, 1 and 2, and a following bracket's
                // tokens all share id 3.
                if (!item.is_correct)
                {
                    item.colorGroupId = colorGroupId++;
                }
                if (!String.IsNullOrEmpty(word.text))
                {
                    bool isSeperator = false;
                    // A token equal to any entry in SEPARATORS becomes a separator item; any other
                    // non-empty token becomes a word item.
                    WordParser.SEPARATORS.ForEach((string s) =>
                    {
                        if (String.Equals(word.text, s))
                        {
                            result.Add(GetNewSeparatorModelItem(item, word.text));
                            isSeperator = true;
                        }
                    });
                    if (!isSeperator)
                    {
                        result.Add(GetWordModelItem(item, word.text));
                    }
                }
            }
            return result;
        }

        HighlightAnswerModel GetNewSeparatorModelItem(HighlightAnswerModel src, string separator)
        {
            // A separator can be highlighted only inside a correct segment.
            return new HighlightAnswerModel { is_correct = src.is_correct, canHighlight = src.is_correct, isSeparator = true, color = src.color, model = new ContentModel { text = separator }, colorGroupId = src.colorGroupId };
        }

        HighlightAnswerModel GetWordModelItem(HighlightAnswerModel src, string word)
        {
            return new HighlightAnswerModel { is_correct = src.is_correct, color = src.color, model = new ContentModel { text = word }, colorGroupId = src.colorGroupId };
        }
    }
}
