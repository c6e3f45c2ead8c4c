/*
 * Normalizes a question's JSON object in place before display. PreprocessQuestion first applies
 * structural defaults and cleanups, then strips sup tags from the did-you-know and question text.
 * The light step fills in missing keys, chooses a calculator display for adaptive open questions,
 * marks a preferred answer for open questions, defaults the puzzle piece count and rewrites image
 * URL size segments. A per-locale text strategy table is kept alongside, keyed by locale name and
 * selected through the static localeName.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Fenremex.App.Mission;
using SimpleJson;
using Fenremex.Core.i18n;
using Fenremex.Core.ExtensionMethods;
using System.Linq;
using UnityEngine;

namespace Fenremex.App.Mission
{
    public static class Preprocess
    {
        /// <summary>
        /// Only French has an entry; for every other locale, ApplyLocaleSpecificStrategy returns
        /// the input unchanged.
        /// </summary>
        static Dictionary<string, Func<string, string>> localeStrategy = new Dictionary<string, Func<string, string>>
        {
            { FenremexLocale.fr_FR.Name, PreprocessFr.Preprocess },
        };

        static string[] unwantedTags = new[] { "<sup>", "</sup>" };

        /// <summary>
        /// Shared static state read by PreprocessInput. It must be set before that runs, because a
        /// null key makes the dictionary lookup throw.
        /// </summary>
        public static string localeName;

        static string PreprocessInput(string input)
        {
            return ApplyLocaleSpecificStrategy(input, Preprocess.localeName);
        }

        /// <summary>
        /// Preprocesses the question and modifies it.
        /// </summary>
        /// <param name="question">Question.</param>
        public static void PreprocessQuestion(JsonObject question)
        {
            // Runs first so that did_you_know exists, defaulting to empty, before it is cast and
            // passed to RemoveUnWantedTags below.
            Preprocess.ApplyLightPreprocessing(question);

            question["did_you_know"] = Preprocess.RemoveUnWantedTags((string)question["did_you_know"]);
            question["question"] = Preprocess.RemoveUnWantedTags((string)question["question"]);
        }

        /// <summary>
        /// Apply light preprocessing on received data
        /// </summary>
        /// <param name="question">Question.</param>
        static void ApplyLightPreprocessing(JsonObject question)
        {
            // Reads question_type, which drives every type check below. The answer_type entry is
            // read separately at the calculator check.
            var answerType = (string)question["question_type"];

            // Without the permission flag the question text is blanked. The flag is then removed
            // in every case, so later code never sees it.
            if (!question.ContainsKey(QuestionKeys.CAN_DISPLAY_QUESTION_TEXT))
            {
                question["question"] = string.Empty;
            }
            question.Remove(QuestionKeys.CAN_DISPLAY_QUESTION_TEXT);

            // These four API types lose the full-screen image flag.
            if (new[] { "coloringpicture", "puzzle", "matching", "extrememultiselect" }.Contains(answerType))
            {
                question.Remove(QuestionKeys.CAN_ALLOW_IMAGE_FULL_SCREEN);
            }

            if (!question.ContainsKey(QuestionKeys.DID_YOU_KNOW))
            {
                question[QuestionKeys.DID_YOU_KNOW] = string.Empty;
            }

            if (!question.ContainsKey(QuestionKeys.DID_YOU_KNOW_AUDIO_URL))
            {
                // Set to null rather than empty, which PlayItem's IsNullOrEmpty check treats as no
                // did-you-know audio.
                question[QuestionKeys.DID_YOU_KNOW_AUDIO_URL] = null;
            }

            // Example: question_type "open" with answer_type "AdaptiveAnswer" sets display_type to
            // "calculator", which QuestionDisplayType.isCalculator recognizes.
            if ((answerType.Equals(QuestionKeys.OPEN)) && ((string)question[QuestionKeys.ANSWER_TYPE]).Equals(QuestionKeys.ADAPTIVE_ANSWER) )
            {
                question[QuestionKeys.DISPLAY_TYPE] = QuestionKeys.CALCULATOR;
            }

            // A non-empty text image replaces the plain image. Because image_url is removed here,
            // the size rewrite below is then skipped.
            if (question.ContainsKey(QuestionKeys.TEXT_IMAGE_URL) && !String.IsNullOrEmpty((string)question[QuestionKeys.TEXT_IMAGE_URL]))
            {
                question.Remove(QuestionKeys.IMAGE_URL);
            }

            // Ensures every question shown on the open screen has exactly one preferred answer to
            // show: if none is marked, the first answer is marked. An empty answers array throws here.
            if (QuestionType.FromApiQType(answerType).isOpen) 
            {
                var answers = (JsonArray)question[QuestionKeys.ANSWERS];
                // A missing is_preferred counts as false; a present one must hold a bool for the
                // cast to succeed.
                var answer = answers.Where (ans => (bool)((JsonObject)ans).GetValueOrDefault<string, object>(QuestionKeys.IS_PREFERRED, false) == true).FirstOrDefault ();
                if (answer == null) 
                {
					var firstAnswer = (JsonObject)((JsonArray)question[QuestionKeys.ANSWERS])[0];
					if (firstAnswer.ContainsKey(QuestionKeys.IS_PREFERRED)) {
						firstAnswer[QuestionKeys.IS_PREFERRED] = true;
					} else {
						firstAnswer.Add (QuestionKeys.IS_PREFERRED, true);
					}
				}
            }

            if (answerType.Equals(QuestionKeys.PUZZLE))
            {
              // Keeps an existing pieces_count and defaults it to 4 otherwise; the 4L literal
              // stores it as a boxed long.
              question[QuestionKeys.PIECES_COUNT] = question.GetValueOrDefault<string, object>(QuestionKeys.PIECES_COUNT, 4L);
            }

            // Neither pattern contains regex metacharacters, so each matches its literal path
            // segment.
            Regex ticket400x0 = new Regex("/400x0/");
            Regex ticket800x0 = new Regex("/800x0/");
            // Coloring pictures keep their image URL untouched.
            var isColoringPicture = answerType.Equals(QuestionKeys.COLORING_PICTURE);

            if (question.ContainsKey(QuestionKeys.IMAGE_URL) && !isColoringPicture)
            {
                string imageUrl = (string)question[QuestionKeys.IMAGE_URL];
                string replacementString = string.Empty;

                // Example: ".../400x0/a.png" becomes ".../460x460/a.png" for a puzzle and
                // ".../800x0/resp/a.png" for any other type.
                if (ticket400x0.IsMatch (imageUrl))
                {
                    if (answerType.Equals(QuestionKeys.PUZZLE))
                    {
                        replacementString = ticket400x0.Replace(imageUrl, "/460x460/");
                    } else 
                    {
                        replacementString = ticket400x0.Replace(imageUrl, "/800x0/resp/"); 
                    }
                }

                // This test runs on imageUrl, which the 400x0 branch has not changed, so a
                // /400x0/ URL does not also match here.
                if (ticket800x0.IsMatch (imageUrl))
                {
                    // Example: ".../800x0/a.png" becomes ".../460x460/a.png" for a puzzle and
                    // ".../1024x0/a.png" otherwise. A URL containing both segments ends up with
                    // this result, because it overwrites the earlier one.
                    if (answerType.Equals(QuestionKeys.PUZZLE))
                    {
                        replacementString = ticket800x0.Replace(imageUrl, "/460x460/");
                    } else
                    {
                        replacementString = ticket800x0.Replace (imageUrl, "/1024x0/");
                    }
                }

                // An empty replacement means neither segment matched, so the URL is left as it
                // was.
                if (!string.IsNullOrEmpty (replacementString))
                {
                    question [QuestionKeys.IMAGE_URL] = replacementString;
                }
            }
        }

        /// <summary>
        /// Key names and type values shared by the preprocessing steps above.
        /// </summary>
        static class QuestionKeys
        {
            public const string CAN_DISPLAY_QUESTION_TEXT = "can_display_question_text";
            public const string DID_YOU_KNOW = "did_you_know";
            public const string DID_YOU_KNOW_AUDIO_URL = "did_you_know_audio_url";
            public const string ANSWER_TYPE = "answer_type";
            public const string DISPLAY_TYPE = "display_type";
            public const string TEXT_IMAGE_URL = "text_image_url";
            public const string IMAGE_URL = "image_url";
            public const string QUESTION = "question";
            public const string ANSWERS = "answers";
            public const string IS_PREFERRED = "is_preferred";
            public const string CAN_ALLOW_IMAGE_FULL_SCREEN = "can_allow_image_full_screen";
            public const string PUZZLE = "puzzle";
            public const string PIECES_COUNT = "pieces_count";
            public const string COLORING_PICTURE = "coloringpicture";
            public static string ADAPTIVE_ANSWER = "AdaptiveAnswer";
            public static string CALCULATOR = "calculator";
            public  static string OPEN = "open";
        }

        /// <summary>
        /// Removes the un wanted tags from input.
        /// </summary>
        /// <returns>Unwants the tags removed string.</returns>
        /// <param name="input">Input.</param>
        static string RemoveUnWantedTags(string input)
        {
            // Example: "x<sup>2</sup>" becomes "x2". Each listed tag is removed wherever it
            // occurs, and all other markup is left in place.
            for (int i = 0; i < unwantedTags.Length; i ++) 
            {
                input = input.Replace (unwantedTags [i], string.Empty);
            }

            return input;
        }

        /// <summary>
        /// Applies the locale specific strategy.
        /// </summary>
        /// <returns>The locale specific strategy.</returns>
        /// <param name="question">Question.</param>
        /// <param name="locale">Locale.</param>
        static string ApplyLocaleSpecificStrategy(string question, string locale)
        {
            Func<string, string> processor;

            // Returns the input unchanged when no strategy is registered for the locale.
            if (localeStrategy.TryGetValue(locale, out processor))
            {
                return processor (question);
            }

            return question;
        }
    }
}
