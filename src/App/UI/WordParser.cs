/*
 * Turns tagged text into a flat list of Word entries. Each loop pass finds the next tag or newline
 * marker, splits the text before it into words and separators stamped with the current bold,
 * italic and underline flags, then consumes the tag and updates those flags.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Fenremex.App.UI
{
    public class WordParser
    {
        public const string NEW_LINE = "%NEWLINE";
        public const string HARD_SPACE = "\u00A0";
        public const string SPACE = " ";

        public static List<string> SEPARATORS = new List<string>()
        {
            SPACE,
            HARD_SPACE,
        };


        public List<Word> ParseWord(string textInput)
        {

            var list = new List<Word>();

            // Newlines are swapped for the marker so the regex finds them like tags; a literal
            // "%NEWLINE" in the input is handled the same way.
            var input = textInput.Replace("\n", NEW_LINE);

            Regex boldStart = new Regex("(<u>|</u>|<b>|</b>|<i>|</i>|<U>|</U>|<B>|</B>|<I>|</I>|" + NEW_LINE + ")");
            var isBold = false;
            var isItalic = false;
            var isUnderline = false;

            while (input.Length > 0)
            {
                var match = boldStart.Match(input);
                int tempPos;
                if (match.Success)
                {
                    tempPos = match.Index;
                }
                else
                {
                    // With no tag left the whole rest is taken; a failed match has an empty Value,
                    // so the substring below empties input and ends the loop.
                    tempPos = input.Length;
                }

                // Split words after each space. It keeps the spaces.
                foreach (var word in Regex.Split(input.Substring(0, tempPos), @"(?<=[^\S\r\n])"))
                {
                    if (word.Trim().Length > 0)
                    {
                        list.Add(new Word(word.Trim(), isUnderline, isItalic, isBold));
                    }
                    void Action(string s)
                    {
                        if (word.Contains(s))
                        {
                            list.Add(new Word(s, isUnderline, isItalic, isBold));
                        }
                    }

                    // Each separator found in the piece becomes its own Word after the word, so
                    // "ab " yields "ab" then " ".
                    SEPARATORS.ForEach(Action);
                }

                input = input.Substring(tempPos + match.Value.Length);

                // Flags switch without any nesting check: a closing tag just clears its flag.
                switch (match.Value)
                {
                    case "<b>":
                    case "<B>":
                        isBold = true;
                        break;
                    case "</b>":
                    case "</B>":
                        isBold = false;
                        break;
                    case "<i>":
                    case "<I>":
                        isItalic = true;
                        break;
                    case "</i>":
                    case "</I>":
                        isItalic = false;
                        break;
                    case "<u>":
                    case "<U>":
                        isUnderline = true;
                        break;
                    case "</u>":
                    case "</U>":
                        isUnderline = false;
                        break;
                    case NEW_LINE:
                        // Newline entries carry no style flags.
                        list.Add(new Word(NEW_LINE, false, false, false));
                        break;
                }
            }

            return list;
        }
    }
}
