/*
 * Test scene component that drives the full slide container with a prepared wrapper, attaching the
 * inspector clip when the content has an audio URL.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.App.DidYouKnow;
using Fenremex.App.Mission;
using Fenremex.Core.IOC;

namespace Fenremex.TDD
{
    public class ux_DidYouKnowSlideContainer : ComponentTester<DYKContentWrapper>
    {
        public AudioClip clip;

        [InjectComponent("DidYouKnow")] private DidYouKnowSlideContainer didYouKnow;

        protected override string TestCaseURL {
            get { return "/mission/did-you-know"; }
        }

        private void ApplyModel(DYKContentWrapper wrapper){
            // The clip is attached to the wrapper's content model itself, so the caller's model
            // changes too.
            if (wrapper.ContentModel.audio_url != null)
            {
                wrapper.ContentModel.audio_url_clip = clip;
            }
            // Goes through the container, so the rebind, layout and slide animation all run as in
            // a mission.
            didYouKnow.ApplyModel(wrapper);
        }
    }
}
