/*
 * Deserialization target for a question payload, read by the image and text question builders.
 * Each name must match its JSON key.
 */
using UnityEngine;

namespace Fenremex.App.Arcade.Lite
{
    public class QuestionLite
    {
        public string id;
        public string question_type;
        public string display_type;
        public string question;
        public string audio_url;
        public string image_url;
        public string text_image_url;
        public string video_url;
        public bool validate_matching_images;
        public int pieces_count;
        public string exercise;
    }
}
