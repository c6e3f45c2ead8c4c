/*
 * Feeds ContentModel test cases from "/mission/question" into QuestionText. Any model with an
 * audio_url gets the inspector clip as its loaded clip, so the audio button appears and plays.
 */
using Fenremex.Core.IOC;
using UnityEngine;
using Fenremex.Core;
using Fenremex.Core.Network;
using Fenremex.App.Question;
using Fenremex.App.Arcade;
using Fenremex.Core.Logging;
using Fenremex.Core.Extensions;
using UnityEngine.Video;

namespace Fenremex.TDD
{
    public class ux_Question : ComponentTester<ContentModel>
    {
        public AudioClip clip;
        [InjectComponent("Question")] QuestionText question;

        protected override string TestCaseURL { get { return "/mission/question"; } }
        void ApplyModel(ContentModel model)
        {
            if (model.audio_url != null)
            {
                model.audio_url_clip = clip;
            }

            question.ApplyModel(model);
        }
    }
}
