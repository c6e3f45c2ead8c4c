/*
 * Test scene component that feeds a ContentModel straight into the fact panel, without the slide
 * container or mission JSON.
 */
using UnityEngine.UI;
using UnityEngine;

using Fenremex.App.DidYouKnow;
using Fenremex.App.UI;
using Fenremex.Core.ZeroQ;
using Fenremex.App.Arcade;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.i18n;
using Fenremex.App.Mission;

namespace Fenremex.TDD
{
    public class ux_DidYouKnow : ComponentTester<ContentModel>
    {
        public AudioClip clip;
        public ContentModel model;

        [InjectComponent("DidYouKnow")] private MorphDidYouKnow didYouKnow;   

        protected override string TestCaseURL {
            get { return "/mission/did-you-know"; }
        }

        /// <summary>
        /// Stores the model in the public field so it can be inspected after the call.
        /// </summary>
        private void ApplyModel(ContentModel contentModel){
            this.model = contentModel;
            var laneChooserModel = LaneChooserModel.Null;
            // Uses fixed flags, a wrong answer that is not the last question, with the null lane
            // chooser model, so only GetCriteria's non-lane-chooser branch is exercised.
            var wrapper = new DYKContentWrapper(model, false, false, laneChooserModel);
            // The clip is attached whenever audio_url is not null, even if it is empty, so the
            // audio button shows and autoplays.
            if (wrapper.ContentModel.audio_url != null)
            {
                wrapper.ContentModel.audio_url_clip = clip;
            }
            didYouKnow.ApplyModel(wrapper);
        }
        
    }
}
