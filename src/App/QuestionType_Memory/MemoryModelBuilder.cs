/*
 * Builds a MemoryModel from question JSON. Each matching pair yields two cards that share its
 * pair_id, with any image or audio fetched through the injected caches. The card list is shuffled
 * before it is stored, so three pairs give six cards in random order. The class is marked
 * Singleton, so one instance is shared.
 */
using System;
using System.Collections.Generic;
using Fenremex.App.Arcade;
using Fenremex.App.Arcade.Builder;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using UnityEngine;
using Fenremex.Core;
using Fenremex.App.Arcade.Builder.QuestionTypes;

namespace Fenremex.App.QuestionType_Memory
{
    [Singleton]
    public class MemoryModelBuilder
    {
        [Inject]
        QuestionTextBuilder questionTextBuilder;
        [Inject(InstanceId.ImageCache20)]
        IImageDownloader cache;
        [Inject(InstanceId.AudioCache20)]
        IAudioDownloader audioDownloader;

        [Inject]
        public MemoryModelBuilder()
        {
        }

        public MemoryModel Build(SimpleJson.JsonObject json)
        {
            MemoryModel question = new MemoryModel();
            question.question_text = questionTextBuilder.Build(json);
            List<MemoryItemModel> itemModels = new List<MemoryItemModel>();
            // The same JSON is read twice: once by the text builder and once here for
            // matching_pairs.
            MemoryModelLite m = SimpleJson.SimpleJSON.DeserializeObject<MemoryModelLite>(json);

            foreach (Pair item in m.matching_pairs)
            {
                SetImageUrlSpriteIfExists(item.first_media);
                SetImageUrlSpriteIfExists(item.second_media);
                SetAudioUrlClipIfExists(item.first_media);
                SetAudioUrlClipIfExists(item.second_media);
                MemoryItemModel first = new MemoryItemModel { model = item.first_media, pair_id = item.pair_id};
                MemoryItemModel second = new MemoryItemModel { model = item.second_media, pair_id = item.pair_id};
                itemModels.Add(first);
                itemModels.Add(second);
            }
            // Shuffled in place, which removes the side-by-side order of partners that the loop
            // produced.
            Shuffle.KnuthShuffle(itemModels);
            question.items = itemModels.ToArray();
            return question;
        }

        class MemoryModelLite
        {
            public Pair[] matching_pairs;
        }

        class Pair
        {
            public int pair_id;
            public ContentModel first_media;
            public ContentModel second_media;
        }

        /// <summary>
        /// Only a non-empty image_url is resolved; the result is stored on the same ContentModel
        /// the card refers to.
        /// </summary>
        public void SetImageUrlSpriteIfExists(ContentModel contentModel)
        {
            if (!String.IsNullOrEmpty(contentModel.image_url))
            {
                contentModel.image_url_sprite = cache.GetImage(contentModel.image_url);
            }
        }
        /// <summary>
        /// Same rule for audio_url, which fills audio_url_clip.
        /// </summary>
        public void SetAudioUrlClipIfExists(ContentModel contentModel)
        {
            if (!String.IsNullOrEmpty(contentModel.audio_url))
            {
                contentModel.audio_url_clip = audioDownloader.GetAudioClip(contentModel.audio_url);
            }
        }
    }
}
