/*
 * Decides whether the device is a tablet by asking Android for the display rotation and the
 * current orientation. A tablet is taken to be a device whose natural orientation is landscape.
 * That means it reports landscape at rotation 0 or 180, or portrait at rotation 90 or 270.
 */
using UnityEngine;

namespace Fenremex.TheApp {
	public static class DeviceDetection {
		public static bool isTablet() {
			return AndroidDetection.isTablet();
		}

		private static class AndroidDetection {
		    private static int ROTATION_0 = 0;
		    private static int ORIENTATION_PORTRAIT = 1;
		    private static int ORIENTATION_LANDSCAPE = 2;
		    private static int ROTATION_180 = 2;
		    private static int ROTATION_270 = 3;
		    private static int ROTATION_90 = 1;
		 
		    public static bool isTablet () {
		        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

		        AndroidJavaObject windowManager = activity.Call<AndroidJavaObject>("getSystemService", "window");
		        AndroidJavaObject configuration = activity.Call<AndroidJavaObject>("getResources").Call<AndroidJavaObject>("getConfiguration");
		 
		        // 0: Display.ROTATION_0,
		        // 1: Display.ROTATION_90
		        // 2: Display.ROTATION_180
		        // 3: Display.ROTATION_270
		        int deviceRotation = windowManager.Call<AndroidJavaObject>("getDefaultDisplay").Call<int>("getRotation");
		 
		        // 0: Configuration.ORIENTATION_UNDEFINED,
		        // 1: Configuration.ORIENTATION_PORTRAIT,
		        // 2: Configuration.ORIENTATION_LANDSCAPE
		        int orientation = configuration.Get<int>("orientation");
		 
		        // && binds tighter than ||, so there are two cases. Rotation 0 with landscape
		        // gives true; a phone turned sideways reports rotation 90 with landscape, which
		        // gives false.
		        if ((ROTATION_0 == deviceRotation || ROTATION_180 == deviceRotation) && ORIENTATION_LANDSCAPE == orientation ||
		            (ROTATION_90 == deviceRotation || ROTATION_270 == deviceRotation) && ORIENTATION_PORTRAIT == orientation) {
		            return true;
		        }

		        return false;
		    }
		}
	}
}
