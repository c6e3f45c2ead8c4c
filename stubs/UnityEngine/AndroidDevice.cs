// Part of the engine stand-in: the Android phone behind AndroidJavaObject. It answers the Java calls src makes: the current activity, its window, display (rotation 0) and configuration (portrait), the input method service, the keystore plug-in (keys kept as files under the run folder) and the push plug-in (PushPlugin).
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace UnityEngine {
	internal static class AndroidDevice {
		private const string Activity = "activity";
		private const string WindowManager = "window manager";
		private const string Display = "display";
		private const string Resources = "resources";
		private const string Configuration = "configuration";
		private const string InputMethodManager = "input method manager";
		private const string Window = "window";
		private const string DecorView = "decor view";
		private const string WindowToken = "window token";

		/// <summary>
		/// Android's Surface.ROTATION_0 is 0 and Configuration.ORIENTATION_PORTRAIT is 1, so this
		/// stub always reports an upright portrait device and never another rotation or
		/// orientation.
		/// </summary>
		private const int Rotation0 = 0;
		private const int OrientationPortrait = 1;

		public static object Call(string javaClass, string method, object[] args) {
			switch (javaClass + "." + method) {
			case Activity + ".getSystemService":
				if ((string)args[0] == "window") return new AndroidJavaObject(WindowManager);
				if ((string)args[0] == "input_method") return new AndroidJavaObject(InputMethodManager);
				return null;
			case Activity + ".getResources":
				return new AndroidJavaObject(Resources);
			case Activity + ".getWindow":
				return new AndroidJavaObject(Window);
			case Window + ".getDecorView":
				return new AndroidJavaObject(DecorView);
			case DecorView + ".getWindowToken":
				return new AndroidJavaObject(WindowToken);
			// The runnable runs at once on the calling thread, while Android's runOnUiThread
			// queues it for the UI thread unless the caller is already on it.
			case Activity + ".runOnUiThread":
				((AndroidJavaRunnable)args[0])();
				return null;
			case Resources + ".getConfiguration":
				return new AndroidJavaObject(Configuration);
			case WindowManager + ".getDefaultDisplay":
				return new AndroidJavaObject(Display);
			case Display + ".getRotation":
				return Rotation0;
			case InputMethodManager + ".toggleSoftInput":
				return null;
			case InputMethodManager + ".hideSoftInputFromWindow":
				return false;
			}
			switch (method) {
			case "getSecurityKey":
				return SecurityKey((string)args[0], (int)args[1]);
			case "getAllKeys":
				return KeyFolder().GetFiles("*.key").Select(f => Path.GetFileNameWithoutExtension(f.Name)).ToArray();
			case "deleteKey":
				File.Delete(KeyFile((string)args[0]));
				return null;
			case "register":
				PushPlugin.Register();
				return null;
			case "unregister":
				PushPlugin.Unregister();
				return null;
			case "unityReceivedMessageWithToken":
				return null;
			}
			// Unity raises an AndroidJavaException for a missing Java method, but this stub throws
			// InvalidOperationException with a Java-style message.
			throw new InvalidOperationException("java.lang.NoSuchMethodError: " + javaClass + "." + method);
		}

		public static object Get(string javaClass, string field) {
			if (field == "currentActivity") return new AndroidJavaObject(Activity);
			if (javaClass == Configuration && field == "orientation") return OrientationPortrait;
			throw new InvalidOperationException("java.lang.NoSuchFieldError: " + javaClass + "." + field);
		}

		private static byte[] SecurityKey(string alias, int bits) {
			string file = KeyFile(alias);
			if (File.Exists(file)) return File.ReadAllBytes(file);
			byte[] key = RandomNumberGenerator.GetBytes(bits / 8);
			File.WriteAllBytes(file, key);
			return key;
		}

		private static DirectoryInfo KeyFolder() {
			return Directory.CreateDirectory(Path.Combine(Application.RunFolder, "android-keystore"));
		}

		private static string KeyFile(string alias) {
			return Path.Combine(KeyFolder().FullName, alias + ".key");
		}
	}
}
