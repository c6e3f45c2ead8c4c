/*
 * Wraps one question's JSON and downloads the media it references. The constructor stores the
 * parsed question and display types back into that same JSON object, so every holder of the object
 * sees the extra keys. Prepare collects image and audio URLs from the question, its answers, its
 * question media and both sides of each matching pair, and sends them as three batches. The stored
 * callback runs once the count of completed batches reaches DOWNLOAD_AMOUNT.
 */
using SimpleJson;
using Fenremex.App.Arcade;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using System;
using System.Collections.Generic;
using Fenremex.App.AppUpdate;

namespace Fenremex.App.Mission
{
    class MissionQuestionModel
    {
        static class QuestionModelKeys
        {
            public const string IMAGE_URL = "image_url";
            public const string TEXT_IMAGE_URL = "text_image_url";
            public const string DID_YOU_KNOW_AUDIO_URL = "did_you_know_audio_url";
            public const string AUDIO_URL = "audio_url";
            public const string ANSWERS = "answers";
            public const string QUESTION_MEDIAS = "question_medias";
            public const string FIRST_MEDIA = "first_media";
            public const string SECOND_MEDIA = "second_media";
            public const string MATCHING_PAIRS = "matching_pairs";
            public const string FOREGROUND_COLOR = "foreground_color";
            public const string BACKGROUND_COLOR = "background_color";
        }

        private SimpleJson.JsonObject _data;
        private List<string> questionImageUrls = new List<string>();
        private List<string> answerImageUrls = new List<string>();
        private List<string>  audioUrls = new List<string>();
        private IImageDownloader imageDownloader;
        private IAudioDownloader audioDownloader;
        /// <summary>
        /// Stored by Prepare. When the playlist prefetches it is null, and completions are then
        /// only counted.
        /// </summary>
        private Action preparedCallback;
        /// <summary>
        /// Completed batches, compared against DOWNLOAD_AMOUNT, which PrepareAssets raises by three
        /// per call, one for each batch.
        /// </summary>
        private int downloadsComplete = 0;
        private int DOWNLOAD_AMOUNT = 0;

        public SimpleJson.JsonObject data
        {
            get
            {
                return _data;
            }
        }

        public string question_id  { get; private set; }

        public MissionQuestionModel(SimpleJson.JsonObject data, IImageDownloader imageDownloader, IAudioDownloader audioDownloader)
        {
            _data = data;

            QuestionType qType = QuestionType.FromApiQType((string)data["question_type"]);
            data["question_type_impl"] = qType;
            data["display_type_impl"] = new QuestionDisplayType((string)data["display_type"]);

            this.imageDownloader = imageDownloader;
            this.audioDownloader = audioDownloader;
            this.question_id     = (string)data["id"];
        }

        public void Prepare(Action callback)
        {
            this.preparedCallback = callback;
            PrepareAssets();
        }

        public void Unload()
        {
        }

        /// <summary>
        /// Entries that carry both a foreground and a background color contribute no image.
        /// </summary>
        private Func<SimpleJson.JsonObject, bool> colorInfoCheck = (jsonObj) =>
            jsonObj.ContainsKey(QuestionModelKeys.FOREGROUND_COLOR) && jsonObj.ContainsKey(QuestionModelKeys.BACKGROUND_COLOR);

        /// <summary>
        /// The URL lists are recreated on each call, so preparing again sends no duplicates.
        /// Question-level images form one batch, every image from answers, question media and
        /// matching pairs forms the answer batch, and all audio shares the third.
        /// </summary>
        void PrepareAssets()
        {
            questionImageUrls = new List<string>();
            answerImageUrls = new List<string>();
            audioUrls = new List<string>();

            if (data.ContainsKey(QuestionModelKeys.IMAGE_URL))
            {
                questionImageUrls.Add((string)data[QuestionModelKeys.IMAGE_URL]);
            }

            if (data.ContainsKey(QuestionModelKeys.TEXT_IMAGE_URL))
            {
                questionImageUrls.Add((string)data[QuestionModelKeys.TEXT_IMAGE_URL]);
            }

            if (data.ContainsKey(QuestionModelKeys.AUDIO_URL))
            {
                audioUrls.Add((string)data[QuestionModelKeys.AUDIO_URL]);
            }

            if (data.ContainsKey(QuestionModelKeys.DID_YOU_KNOW_AUDIO_URL))
            {
                audioUrls.Add((string)data[QuestionModelKeys.DID_YOU_KNOW_AUDIO_URL]);
            }

            if (data.ContainsKey(QuestionModelKeys.ANSWERS))
            {
                SimpleJson.JsonArray answers = (SimpleJson.JsonArray)data[QuestionModelKeys.ANSWERS];
                for (int i = 0; i < answers.Count; i++)
                {
                    PrepareAnswerMedia((SimpleJson.JsonObject)answers[i]);
                }
            }

            if (data.ContainsKey(QuestionModelKeys.QUESTION_MEDIAS))
            {
                SimpleJson.JsonArray questionMedia = (SimpleJson.JsonArray)data[QuestionModelKeys.QUESTION_MEDIAS];
                for (int i = 0; i < questionMedia.Count; ++i)
                {
                    PrepareAnswerMedia((SimpleJson.JsonObject)questionMedia[i]);
                }
            }

            if (data.ContainsKey(QuestionModelKeys.MATCHING_PAIRS))
            {
                SimpleJson.JsonArray matchingPairs = (SimpleJson.JsonArray)data[QuestionModelKeys.MATCHING_PAIRS];
                for (int i = 0; i < matchingPairs.Count; ++i)
                {
                    SimpleJson.JsonObject pair = (SimpleJson.JsonObject)matchingPairs[i];
                    if (pair.ContainsKey(QuestionModelKeys.FIRST_MEDIA))
                    {
                        PrepareAnswerMedia((SimpleJson.JsonObject)pair[QuestionModelKeys.FIRST_MEDIA]);
                    }
                    if (pair.ContainsKey(QuestionModelKeys.SECOND_MEDIA))
                    {
                        PrepareAnswerMedia((SimpleJson.JsonObject)pair[QuestionModelKeys.SECOND_MEDIA]);
                    }
                }
            }

            DOWNLOAD_AMOUNT += 3;

            Batch questionImageBatch = new Batch(questionImageUrls.ToArray(), (Action) this.OnBatchDownloadComplete);
            this.imageDownloader.Download(questionImageBatch);

            Batch answerImageBatch = new Batch(answerImageUrls.ToArray(), (Action)this.OnBatchDownloadComplete);
            this.imageDownloader.Download(answerImageBatch);

            Batch batch2 = new Batch(audioUrls.ToArray(), (Action)this.OnBatchDownloadComplete);
            this.audioDownloader.Download(batch2);
        }

        /// <summary>
        /// Audio is collected for any entry, but the image is skipped when the entry has color
        /// info, even if image_url is present.
        /// </summary>
        void PrepareAnswerMedia(SimpleJson.JsonObject jsonObj)
        {
            if (jsonObj.ContainsKey(QuestionModelKeys.AUDIO_URL))
            {
                audioUrls.Add((string)jsonObj[QuestionModelKeys.AUDIO_URL]);
            }

            if (colorInfoCheck(jsonObj))
            {
                return;
            }

            if (jsonObj.ContainsKey(QuestionModelKeys.IMAGE_URL))
            {
                answerImageUrls.Add((string)jsonObj[QuestionModelKeys.IMAGE_URL]);
            }
        }

        /// <summary>
        /// Runs once per finished batch. Because of the &gt;= check, each completion at or past the
        /// threshold invokes the callback while one is set.
        /// </summary>
        void OnBatchDownloadComplete()
        {
            downloadsComplete++;
            if (downloadsComplete >= DOWNLOAD_AMOUNT && preparedCallback != null)
            {
                preparedCallback();
            }
        }
    }
}
