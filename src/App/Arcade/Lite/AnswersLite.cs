/*
 * Plain containers that SimpleJSON fills from an answers payload. The field names match the JSON
 * keys, so renaming one stops that key from loading.
 */
using UnityEngine;

namespace Fenremex.App.Arcade.Lite
{
    public class AnswersLite
    {
        public AnswerLite[] answers;
    }

    public class AnswerLite
    {
        public string id;
        public string answer;
        public string image_url;
        public string audio_url;
        public string background_color;
        public string foreground_color;
        public int display_order;
        public bool is_correct;
        public bool is_preferred;
        public int frequency;
    }
}
