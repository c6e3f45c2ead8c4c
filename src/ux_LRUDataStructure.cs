/*
 * Exercises the 20-entry image cache. On Start it downloads a fixed list of image URLs as one
 * batch. When the batch completes, it builds one Image per URL in list order and assigns the
 * cached sprite. Public methods let a button flush the cache or remove all built images and unload
 * unused assets.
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

public class ux_LRUDataStructure : MonoBehaviourV2 {
    public Text downloading;

    [InjectComponent("ImageListBuilder")] ListBuilder imageBuilder;
    [Inject("ImageCache20")]
    IImageDownloader imageDownloader;

    List<string> imageUrls = new List<string>(new string[] {
            "https://images.cdn.example/images/trainergroups/400x400/4386d7db32c27bb44ff15f2d890c78e4.png",
            "https://images.cdn.example/images/images/400x400/e64cb4ea73dea2869e94f26896e49cd4.jpg",
            "https://images.cdn.example/images/trainergroups/500x500/6502896ba149f89be93055a23c1e9b12.png",
            "https://images.cdn.example/images/trainergroups/500x500/875694ec4d821c2b84c8888026cbaa6f.png",
            "https://images.cdn.example/images/trainergroups/500x500/82d7ec273bc2a9c4dd1bcf3d5148f197.png",
            "https://images.cdn.example/images/trainergroups/500x500/f15074218fe716e096b3d42f675423a1.png",
            "https://images.cdn.example/images/trainergroups/500x500/d96743899e6fee4bd0db3cfa73a27242.png"
    });

    void Start() {
        // A single batch covers every URL, so the callback runs once after all of them finish.
        imageDownloader.Download(new Batch(imageUrls.ToArray(), OnImageDownloaderCompleted));

    }

    private void OnImageDownloaderCompleted() {
        // This status is immediately overwritten inside the loop, so after the last image it shows
        // that image's texture formats and heights.
        downloading.text = "All downloaded";
        for (int i = 0; i < imageUrls.Count; i++) {
            Sprite sprite = imageDownloader.GetImage(imageUrls[i]);
            var img = imageBuilder.Resolve<Image>();

            img.sprite = sprite;
            // Concatenates both texture format names and the two heights with no separator, e.g. a
            // 400-pixel image produces the two format names followed by "400400".
            downloading.text = sprite.texture.format.ToString() + img.sprite.texture.format.ToString() + img.mainTexture.height.ToString() + img.sprite.texture.height.ToString();
        }
    }

    public void FlushImageCache() {
        Debug.Log("Flushed!");
        // Clears the downloader's cache; images already built keep the sprites they were given.
        imageDownloader.Flush();
    }

    public void DestroyImages() {
        Debug.Log("Destroyed!");
        // Removes the built Image objects first, so their sprites can be released by
        // UnloadUnusedAssets.
        imageBuilder.RemoveAll();
        Resources.UnloadUnusedAssets();
    }
}
