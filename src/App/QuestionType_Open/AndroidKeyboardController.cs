/*
 * Shows or hides the Android soft keyboard through Unity's Java bridge. SetKeyboardShow stores the
 * wanted state, fetches the current activity from UnityPlayer and the InputMethodManager from the
 * "input_method" system service, then posts runOnUiThread to the activity's UI thread, which reads
 * the stored flag. Both steps log at warning level.
 */
using UnityEngine;

using Fenremex.Core.IOC;
using Fenremex.Core.Logging;

namespace Fenremex.App.QuestionType_Open
{
    public class AndroidKeyboardController
    {
        /// <summary>
        /// These mirror the Android InputMethodManager flag values, and both happen to equal 1.
        /// </summary>
        private const int SHOW_IMPLICIT = 1;
        private const int HIDE_IMPLICIT_ONLY = 1;

        private AndroidJavaObject activity;
        private AndroidJavaObject manager;
        /// <summary>
        /// The runnable takes no arguments, so the wanted state is passed through this field; if
        /// two calls come before the UI thread runs, the last value is used.
        /// </summary>
        private bool isShow;

        protected readonly SmartLogger logger;

        [Inject]
        public AndroidKeyboardController() {
            this.logger = SmartLogger.GetLogger(GetType().FullName);
        }

        public void SetKeyboardShow(bool isShow)
        {
            this.isShow = isShow;
            logger.Warning("____kb, isShowKeyboard={0}", isShow);

            AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activity = player.GetStatic<AndroidJavaObject>("currentActivity");
            logger.Warning("____kb, activity is null={0}", activity == null);

            manager = activity.Call<AndroidJavaObject>("getSystemService", "input_method");
            logger.Warning("____kb, manager is null={0}", manager == null);


            // The keyboard calls are posted to the Android UI thread.
            activity.Call("runOnUiThread", new AndroidJavaRunnable(runOnUiThread));
        }

        void runOnUiThread()
        {
            logger.Warning("____kb, runOnUiThread, isShow={0}", isShow);
            if (isShow)
            {
                // Calls toggleSoftInput with SHOW_IMPLICIT.
                manager.Call("toggleSoftInput", SHOW_IMPLICIT, 0);
            }
            else
            {
                // Hiding needs a window token, which comes from the activity window's decor view.
                AndroidJavaObject window = activity.Call<AndroidJavaObject>("getWindow");
                AndroidJavaObject decorView = window.Call<AndroidJavaObject>("getDecorView");
                AndroidJavaObject token = decorView.Call<AndroidJavaObject>("getWindowToken");
                manager.Call<bool>("hideSoftInputFromWindow", token, HIDE_IMPLICIT_ONLY);
            }
        }
    }
}
