/*
 * SimpleJSON targets for a question_medias payload. QuestionMediasBuilder copies every field
 * except can_display and display_order into ContentModel.
 */
using UnityEngine;

namespace Fenremex.App.Arcade.Lite
{
    public class QuestionMediasLite
    {
        public QuestionMediaLite[] question_medias;
    }

    public class QuestionMediaLite
    {
        public string id;
        public string text;
        public string image_url;
        public string audio_url;
        public string background_color;
        public string foreground_color;
        public bool can_display;
        public int display_order;
    }
}
