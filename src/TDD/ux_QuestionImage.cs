/*
 * Feeds UrlsTesting cases from "/mission/question-image" into QuestionImage. It fetches each url's
 * sprite through the injected "AvatarCache" downloader and passes the inspector's question scroll
 * along.
 */
using Fenremex.Core.IOC;
using UnityEngine;
using Fenremex.Core;
using Fenremex.Core.Network;
using Fenremex.App.Question;
using Fenremex.App.Arcade;
using Fenremex.Core.Logging;
using Fenremex.Core.Extensions;
using UnityEngine.UI;

namespace Fenremex.TDD
{
    public class ux_QuestionImage : ComponentTester<UrlsTesting>
    {
        [InjectComponent("Image")] QuestionImage image;
        [InjectComponent("Question")] QuestionText question;
        [Inject("AvatarCache")] IImageDownloader downloader;
        public ScrollRect questionScroll;

        protected override string TestCaseURL { get { return "/mission/question-image"; } }
        void ApplyModel(UrlsTesting model)
        {
            // The content model carries no audio clip, so taps on the image play nothing.
            var contentModel = new ContentModel(){
                image_url_sprite = downloader.GetImage(model.url)
            };

            image.ApplyModel(contentModel, this.questionScroll);
        }
    }

    public class UrlsTesting
    {
        public string url, text;
    }
}
