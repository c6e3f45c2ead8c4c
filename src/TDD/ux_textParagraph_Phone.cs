/*
 * Test screen that applies a TextModel to the injected FenremexText, setting its text and then a
 * color parsed from a hex string.
 */
using System;
using System.Globalization;
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using UnityEngine;

namespace Fenremex.TDD
{
    /// <summary>
    /// Test screen that applies a TextModel to a FenremexText.
    /// </summary>
    public class ux_textParagraph_Phone : ComponentTester<TextModel>
    {
        protected override string TestCaseURL
        {
            get
            {
                return "/components/text";
            }
        }
        [InjectComponent("TextComponent")]
        private FenremexText text;

       

        void ApplyModel(TextModel model)
        {
            text.text = model.text;
            text.color = Parse(model.color);
        }

        /// <summary>
        /// Strips a leading "#", then a leading "0x", so "#0x" is stripped as well. The rest must
        /// be exactly six hex digits, read as red, green and blue bytes scaled to 0–1 with alpha 1.
        /// Example: "#FF8000" gives 255, 128, 0, which becomes (1, 0.502, 0).
        /// </summary>
        public static Color Parse(string hexstring)
        {
            if (hexstring.StartsWith("#"))
            {
                hexstring = hexstring.Substring(1);
            }

            if (hexstring.StartsWith("0x"))
            {
                hexstring = hexstring.Substring(2);
            }

            if (hexstring.Length != 6)
            {
                // The message shows the string after stripping the prefixes.
                throw new Exception(string.Format("{0} is not a valid color string.", hexstring));
            }
            
            // byte.Parse throws a FormatException when a pair is not hex.
            var r = byte.Parse(hexstring.Substring(0, 2), NumberStyles.HexNumber);
            var g = byte.Parse(hexstring.Substring(2, 2), NumberStyles.HexNumber);
            var b = byte.Parse(hexstring.Substring(4, 2), NumberStyles.HexNumber);

            return new Color(r / 255f, g / 255f, b / 255f);
        }
    }
}
