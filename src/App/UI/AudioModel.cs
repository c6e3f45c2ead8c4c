/*
 * Serializable pair of an audio URL and the clip an AudioButton plays.
 */
using UnityEngine;

namespace Fenremex.App.UI
{
    [System.Serializable]
    public class AudioModel
    {
        public string audio_url;
        public AudioClip clip;
    }
}
