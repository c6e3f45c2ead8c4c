using System.Collections.Generic;
using Fenremex.App.UI;
using UnityEngine;

namespace Fenremex.TDD
{
    /// <summary>
    /// Local audio clips keyed by audio_url, so test harnesses can stand a name in for an audio
    /// download.
    /// </summary>
    [CreateAssetMenu(fileName = "AudioModelSet", menuName = "TestData/Audio", order = 106)]
    public class AudioModelSet : ScriptableObject
    {
        public List<AudioModel> audioItems = new List<AudioModel>();

        /// <summary>
        /// Returns null for a name that is not in the set.
        /// </summary>
        public AudioModel NameToAudioModel(string name)
        {
            return audioItems.Find(x => x.audio_url == name);
        }
    }
}
