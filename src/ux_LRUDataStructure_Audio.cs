/*
 * Audio counterpart of the image cache test. On Start it downloads a fixed list of clip URLs as
 * one batch. On completion it builds one AudioButton per URL, giving it the cached clip and its
 * source URL.
 */
using UnityEngine;
using System.Collections.Generic;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using UnityEngine.UI;
using Fenremex.Core.IOC.Builder;
using UnityEngine.Events;
using Fenremex.Core.ZeroQ;
using Fenremex.App.UI;
using Fenremex.Core.IOC.Serializing;
using Fenremex.Core.Audio;

public class ux_LRUDataStructure_Audio : MonoBehaviourV2 {
    public Text downloading;

    [InjectComponent("AudioListBuilder")] ListBuilder audioBuilder;

    [Inject("AudioClip")]
    IAudioDownloader audioDownloader;

    List<string> audioUrls = new List<string>(new string[] {
        "https://static.cdn.example/static/build/locale/nl/music/junior/words/intro.26ec7bb7.mp3"
});

    void Start() {
        audioDownloader.Download(new Batch(audioUrls.ToArray(), OnAudioDownloaderCompleted));
    }

    private void OnAudioDownloaderCompleted() {
        downloading.text = "All downloaded";
        for (int i = 0; i < audioUrls.Count; i++) {
            var audioButton = audioBuilder.Resolve<AudioButton>();
            // The clip is looked up in the downloader by the same URL it was requested with, so
            // the model pairs each clip with its origin.
            var model = new AudioModel { clip = audioDownloader.GetAudioClip(audioUrls[i]), audio_url = audioUrls[i] };
            audioButton.ApplyModel(model);
        }
    }
}
