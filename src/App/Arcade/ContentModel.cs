/*
 * Holds one piece of displayable content: the raw strings from a JSON payload plus the sprite and
 * clip fetched for them. Colors are stored as hex strings and turned into Unity colors lazily on
 * first read.
 */
using UnityEngine;
using Fenremex.Core;

namespace Fenremex.App.Arcade
{
    public class ContentModel
    {
        public string id;
        public string text;
        public string image_url;
        public string audio_url;
        public string background_color;
        public string foreground_color;
        public bool is_multiselect;
        public bool speaker_visible;

        // The retrieved image sprite for this content
        public Sprite image_url_sprite;
        // The retrieved audio clip for this content
        public AudioClip audio_url_clip;

        /// <summary>
        /// Color.clear means "not parsed yet". The getter therefore parses background_color again
        /// whenever the cached value is clear, including after the setter assigns clear or when the
        /// hex itself parses to clear.
        /// </summary>
        Color _bgColor = Color.clear;
        public Color backgroundColor
        {
            get
            {
                if (_bgColor == Color.clear && !string.IsNullOrEmpty(background_color))
                {
                    _bgColor = ColorConverter.HexToColor(background_color);
                }
                return _bgColor;
            }
            set
            {
                _bgColor = value;
            }
        }
        /// <summary>
        /// Uses the same lazy scheme as the background, driven by foreground_color.
        /// </summary>
        Color _fgColor = Color.clear;
        public Color foregroundColor
        {
            get
            {
                if (_fgColor == Color.clear && !string.IsNullOrEmpty(foreground_color))
                {
                    _fgColor = ColorConverter.HexToColor(foreground_color);
                }
                return _fgColor;
            }
            set
            {
                _fgColor = value;
            }
        }

        /// <summary>
        /// True only when both hex strings are present; one alone is not enough.
        /// </summary>
        public bool hasColorInfo
        {
            get
            {
                return !string.IsNullOrEmpty(background_color) && !string.IsNullOrEmpty(foreground_color);
            }
        }

        public bool hasImageInfo
        {
            get {
                return !string.IsNullOrEmpty(this.image_url);
            }
        }
    }
}
