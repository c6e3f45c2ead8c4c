using UnityEngine;

// Sets first time as done. Returns true if its the first time

namespace Fenremex.App.Catapult
{
    public class PlayerPrefManager : MonoBehaviour
    {
        /// <summary>
        /// True when the key is absent (1 is then written, so later calls return false) or when the
        /// key holds 0.
        /// </summary>
        public static bool CheckAndSetOnBoardingKey(string key)
        {
            bool isKeyNotInitialised = false;
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key, 1);
                isKeyNotInitialised = true;
            }
            else if (PlayerPrefs.GetInt(key) == 0)
            {
                isKeyNotInitialised = true;
            }
            return isKeyNotInitialised;
        }
    }
}
