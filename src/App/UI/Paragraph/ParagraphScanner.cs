/*
 * Holds what a strategy needs when ParagraphStrategyManager assigns word ids: the two neighbouring
 * objects, their text casts and separator flags, and the running id counter that strategies
 * advance.
 */
using System;
using System.Collections.Generic;
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.UI.Paragraph
{
    public class ParagraphScanner
    {
        public ParagraphObject current;
        public ParagraphObject prev;
        public ParagraphObjectText currentText;
        public ParagraphObjectText prevText;
        public bool isCurrentTextSeperator;
        public bool isPrevTextSeperator;
        /// <summary>
        /// Last id handed out. It starts at 0, the id of the first object, and strategies
        /// pre-increment it to start a new word.
        /// </summary>
        public int partOfWordId;
        /// <summary>
        /// Matching is exact, so a single space and %NEWLINE count, but two spaces or a padded
        /// %NEWLINE do not.
        /// </summary>
        List<string> seperators = new List<string>() { " ", "%NEWLINE" };
        public void Update(List<ParagraphObject> paraObjs, int currentIndex)
        {
            current = paraObjs[currentIndex];
            // currentIndex must be at least 1, since the previous object is read.
            prev = paraObjs[currentIndex - 1];
            currentText = current as ParagraphObjectText;
            prevText = prev as ParagraphObjectText;
            // Non-text objects are never separators.
            isCurrentTextSeperator = currentText != null ? IsSeperator(currentText.Text.text) : false;
            isPrevTextSeperator = prevText != null ? IsSeperator(prevText.Text.text) : false;
        }

        private bool IsSeperator(string input)
        {
            foreach (var seperator in seperators)
            {
                if (string.Equals(seperator, input))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
