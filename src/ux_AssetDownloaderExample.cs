/*
 * Example screen with two buttons, each starting a coroutine. Login posts an OAuth2 password-grant
 * form through JsonAssetWrapper and shows the JSON reply on status 200, or the status code
 * otherwise. Download image loads an image through ImageAssetWrapper and puts its sprite on the
 * Image. Neither coroutine shows anything when the wrapper is not ready after loading.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using SimpleJson;
using Fenremex.Core.Network;
using Fenremex.Core.Logging;

public class ux_AssetDownloaderExample : MonoBehaviour {

    public Button loginButton;
    public Button downloadImageButton;
    public Text loginRespText;
    public Image image;
    private SmartLogger logger;


    void OnEnable()
    {
        // The logger is created before the listeners are added, so it exists before any click
        // handler can run.
        logger = SmartLogger.GetLogger<ux_AssetDownloaderExample>();

        loginButton.onClick.AddListener(OnLogin);
        downloadImageButton.onClick.AddListener(OnDownloadImage);
    }

    public void OnLogin()
    {
        StartCoroutine(TryLogin());
    }

    IEnumerator TryLogin()
    {
        //Login
        string url = "https://learn.example/oauth2/token";

        WWWForm form = new WWWForm();
        // Fields of an OAuth2 password grant: the client credentials, the user credentials and
        // grant_type.
        form.AddField("client_id", "YOUR_CLIENT_ID");
        form.AddField("client_secret", "YOUR_CLIENT_SECRET");
        form.AddField("username", "demo_user");
        form.AddField("password", "YOUR_PASSWORD");
        form.AddField("grant_type", "password");

        var asset = new JsonAssetWrapper();
        asset.Init(url, "None", form, "Login");

        // Waits on the wrapper's Load before checking IsReady.
        yield return asset.Load();

        if (asset.IsReady())
        {
            var responseCode = asset.ResponseCode;
            if (responseCode == 200)
            {
                logger.Debug("Returned: {0}", asset.JsonResObj);
                logger.Debug("Type: {0}", asset.JsonResObj.GetType());
                logger.Debug("Contains key access_token: {0}", asset.JsonResObj.ContainsKey("access_token"));
                loginRespText.text = asset.JsonResObj.ToString();
                // Ends the coroutine after a 200, so the response-code message below appears only
                // for other codes.
                yield break;
            }

            logger.Debug("Response code: {0}", asset.ResponseCode);
            loginRespText.text = string.Format("Response code: {0}", asset.ResponseCode);
        }
    }

    public void OnDownloadImage()
    {
        StartCoroutine(TryDownloadImage());
    }

    IEnumerator TryDownloadImage()
    {
        // Waits one frame before creating the wrapper.
        yield return null;

        var asset = new ImageAssetWrapper();
        asset.Init("https://cdn.example/images/avatars/200x0/b73f363e4b9f7c5d668a46e035d79d96.jpg");

        yield return asset.Load();

        if (asset.IsReady())
        {
            // Replaces the Image's sprite only when the wrapper reports ready.
            image.sprite = asset.sprite;
        }
    }
}
