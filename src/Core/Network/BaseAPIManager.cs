/*
 * Base for API managers that wrap each call in a HUD transaction. GET and POST begin the
 * transaction and call IApiService, and a successful JSON response is normalized with
 * FixActionParameters before the request's onSuccess runs and the transaction ends. When a request
 * lists AssetInfo entries and a downloader exists, audio and image URLs are first gathered from
 * the response and downloaded in batches, and onSuccess waits for both batches. POST builds its
 * form from the action's parameters merged with the request's own.
 */
using Fenremex.Core.Logging;
using Fenremex.Core.Logging.Impl;
using SimpleJson;
using System.Collections.Generic;
using Fenremex.Core.ExtensionMethods;
using UnityEngine;

namespace Fenremex.Core.Network
{
    public abstract class BaseAPIManager
    {
        protected SmartLogger lh;

        protected IApiService apiService;

        protected IImageDownloader imageDownloader;
        protected IAudioDownloader audioDownloader;
        protected ScreenHUD screenHUD;

        public BaseAPIManager(ScreenHUD screenHUD, IApiService apiService, IImageDownloader imageDownloader = null, IAudioDownloader audioDownloader = null)
        {
            lh = SmartLogger.GetLogger(GetType().FullName);
            this.apiService = apiService;
            this.imageDownloader = imageDownloader;
            this.audioDownloader = audioDownloader;
            this.screenHUD = screenHUD;
        }

        /// <summary>
        /// These flags belong to the manager, not to a request, and each GET or POST resets them.
        /// Each download callback sets its own flag and reports success only once the other is set,
        /// so success fires after the later batch finishes.
        /// </summary>
        private bool isAudioCompleted = false;
        private bool isImageCompleted = false;
        protected void GET(GETRequest request)
        {
            isAudioCompleted = false;
            isImageCompleted = false;
            screenHUD.BeginTransaction(request.transactionID);
            apiService.GET(request.href,
                res => OnSuccess(res, request),
                (code, res) => OnError(code, res, request));
        }

        protected void POST(POSTRequest request)
        {
            isAudioCompleted = false;
            isImageCompleted = false;
            screenHUD.BeginTransaction(request.transactionID);
            Dictionary<string, string> data = new Dictionary<string, string>();
            // Example: action parameters {a=1, b=2} with postParameters {b=9, c=3} give {a=1, b=9,
            // c=3}, so post parameters win on shared keys.
            if (request.action.parameters != null)
                data = request.action.parameters.CloneDictionaryCloningValues();

            if (request.postParameters != null)
            {
                foreach (var pair in request.postParameters)
                {
                    if (data.ContainsKey(pair.Key))
                    {
                        data[pair.Key] = pair.Value;
                    }
                    else
                    {
                        data.Add(pair.Key, pair.Value);
                    }
                }
            }

            WWWForm form = new WWWForm();
            form.AddFields(data);

            apiService.POST(request.action.href, form,
                res => OnSuccess(res, request),
                (code, res) => OnError(code, res, request));
        }

        private void OnSuccess(JsonObject res, Request request)
        {
            res.FixActionParameters();
            // Without asset infos, the response goes straight to onSuccess and the transaction
            // ends.
            if (request.assetInfos == null)
            {
                if (request.onSuccess != null)
                    request.onSuccess(res);
                screenHUD.EndTransaction(request.transactionID);
                return;
            }

            for (int i = 0; i < request.assetInfos.Length; i++)
            {
                // Only keys present in the response and marked has_actions are fixed. A single
                // object is wrapped in a one-element array so both shapes share the loop, and each
                // element must be a JsonObject or the cast throws.
                if (res.ContainsKey(request.assetInfos[i].list_key) && request.assetInfos[i].has_actions)
                {
                    object item = res[request.assetInfos[i].list_key];
                    JsonArray items = item as JsonArray;
                    if (items == null)
                    {
                        items = new JsonArray();
                        items.Add(item);
                    }

                    for (int j = 0; j < items.Count; j++)
                    {
                        ((JsonObject)items[j]).FixActionParameters();
                    }
                }
            }

            // With neither downloader, success is reported without collecting any URLs.
            if ((imageDownloader == null && audioDownloader == null) || request.assetInfos == null)
            {
                if (request.onSuccess != null)
                    request.onSuccess(res);
                screenHUD.EndTransaction(request.transactionID);
                return;
            }

            List<string> imageUrls = new List<string>();
            List<string> audioUrls = new List<string>();

            for (int i = 0; i < request.assetInfos.Length; i++)
            {
                object item = null;
                if (res.ContainsKey(request.assetInfos[i].list_key))
                {
                    item = res[request.assetInfos[i].list_key];
                }

                // An empty list_key means the whole response is the item, overriding any lookup
                // done just above.
                if (request.assetInfos[i].list_key == string.Empty)
                {
                    item = res;
                }

                // Entries with no item or no URL keys add nothing.
                if (item == null || (request.assetInfos[i].audio_url_keys == null && request.assetInfos[i].image_url_keys == null))
                    continue;

                JsonArray items = item as JsonArray;
                if (items == null)
                {
                    items = new JsonArray();
                    items.Add(item);
                }

                for (int j = 0; j < items.Count; j++)
                {
                    GetUrls((JsonObject)items[j], request.assetInfos[i].audio_url_keys, audioUrls);
                    GetUrls((JsonObject)items[j], request.assetInfos[i].image_url_keys, imageUrls);
                }
            }

            // A missing downloader counts as already done. For example, with only an image
            // downloader, isAudioCompleted is true and OnCompletedImage alone reports success.
            if (audioDownloader == null)
                isAudioCompleted = true;
            if (imageDownloader == null)
                isImageCompleted = true;

            if (audioDownloader != null)
            {
                Batch audioBatch = new Batch(audioUrls.ToArray(), () => OnCompletedAudio(res, request));
                audioDownloader.Download(audioBatch);
            }
            if (imageDownloader != null)
            {
                Batch imageBatch = new Batch(imageUrls.ToArray(), () => OnCompletedImage(res, request));
                imageDownloader.Download(imageBatch);
            }
        }

        /// <summary>
        /// Keys absent from an item are skipped; present values are cast to string, so a non-string
        /// value throws.
        /// </summary>
        private void GetUrls(JsonObject item, string[] keys, List<string> urls)
        {
            if (keys != null)
            {
                for (int i = 0; i < keys.Length; i++)
                {
                    if (item.ContainsKey(keys[i]))
                        urls.Add((string)item[keys[i]]);
                }
            }
        }


        /// <summary>
        /// A failure only forwards the code and response to onError, when it is set.
        /// </summary>
        private void OnError(int errorCode, JsonObject res, Request request)
        {
            if (request.onError != null)
                request.onError(errorCode, res);
        }

        private void OnCompletedAudio(JsonObject res, Request request)
        {
            isAudioCompleted = true;
            if (isImageCompleted)
            {
                if (request.onSuccess != null)
                    request.onSuccess(res);
                screenHUD.EndTransaction(request.transactionID);
            }
        }

        private void OnCompletedImage(JsonObject res, Request request)
        {
            isImageCompleted = true;
            if (isAudioCompleted)
            {
                if (request.onSuccess != null)
                    request.onSuccess(res);
                screenHUD.EndTransaction(request.transactionID);
            }
        }
    }

    /// <summary>
    /// transactionID pairs BeginTransaction with EndTransaction on the HUD. onSuccess and onError
    /// may be null, and every call site checks them.
    /// </summary>
    public abstract class Request
    {
        public string transactionID;
        public System.Action<JsonObject> onSuccess;
        public System.Action<int, JsonObject> onError;
        public AssetInfo[] assetInfos;

        protected Request()
        {
        }
    }

    public class GETRequest : Request
    {
        public string href;
    }

    public class POSTRequest : Request
    {
        public ApiAction action;
        /// <summary>
        /// Starts empty rather than null, so POST merges nothing unless entries are added.
        /// </summary>
        public Dictionary<string, string> postParameters = new Dictionary<string, string>();
    }

    /// <summary>
    /// Says where asset URLs sit in a response: list_key names an item or array (empty means the
    /// whole response), has_actions marks items that need FixActionParameters, and the key arrays
    /// name the URL fields in each item.
    /// </summary>
    public class AssetInfo
    {
        public string list_key;
        public bool has_actions;

        public string[] image_url_keys;
        public string[] audio_url_keys;
    }
}
