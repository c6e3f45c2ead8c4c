using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Fenremex.App;
using Fenremex.App.Bridges;
using Fenremex.App.IAP;
using Fenremex.App.Landing;
using Fenremex.App.Login;
using Fenremex.App.NotificationMessage;
using Fenremex.App.ParentHome;
using Fenremex.App.Settings;
using Fenremex.App.UI;
using Fenremex.App.UpdateApp;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.TheApp;
using Fenremex.TheApp.Modules;

namespace Fenremex.Start {

	/// <summary>
	/// Does the main scene's part: the cameras, canvases and targets that BootstrapTheApp links to,
	/// the startup modules it loads in order, and the component at the root of each screen that a
	/// screen builder instantiates. Prefabs are blank placeholders made from those components.
	/// </summary>
	public static class TheScene {

		/// <summary>
		/// The components at the root of each screen, keyed by the builder's field.
		/// </summary>
		public static readonly Dictionary<string, Type[]> ScreenRoots = new Dictionary<string, Type[]> {
			// workflow layers
			{ "AppWorkflowManager.loginWorkflowBuilder", new[] { typeof(LoginWorkflow) } },
			{ "AppWorkflowManager.parentWorkflowBuilder", new[] { typeof(ParentWorkflow) } },
			{ "AppWorkflowManager.studentWorkflowBuilder", new[] { typeof(StudentWorkflow) } },
			{ "AppWorkflowManager.appUpdateBuilder", new[] { typeof(UpdateAppScreen) } },
			{ "AppWorkflowManager.notificationPopUpBuilder", new[] { typeof(NotificationMessageContainer) } },
			{ "AppWorkflowManager.loadingSplashBuilder", new[] { typeof(LoadingSplash) } },
			// login
			{ "LoginWorkflow.landingScreen", new[] { typeof(LandingScreen) } },
			{ "LoginWorkflow.loginScreen", new[] { typeof(LoginScreen) } },
			{ "LoginWorkflow.settingsScreen", new[] { typeof(SettingsScreen) } },
			{ "LoginWorkflow.sidkClosedScreen", new[] { typeof(SIDKClosedScreen) } },
			{ "LoginWorkflow.sidkClosedScreenStatic", new[] { typeof(SIDKClosedScreen) } },
			// student home
			// missions
			// question screens
			// shops
			// parent side
			// battles
			// minigames
		};

		/// <summary>
		/// Modules in the order their providers are needed; the workflow manager comes last.
		/// </summary>
		public static readonly Type[] StartupModules = {
			typeof(i18nModule),
			typeof(UserModule),
			typeof(ScreenHUD_UI),
			typeof(NetworkModule),
			typeof(IAPModule),
			typeof(AppWorkflowManager),
		};

		public static BootstrapTheApp Build() {
			foreach (KeyValuePair<string, Type[]> root in ScreenRoots) Placeholder.Roots[root.Key] = root.Value;
			AnimationClips.Register();

			// Everything is made under an inactive scene root, as a loading scene is, so nothing
			// wakes before BootstrapTheApp, which is first.
			GameObject scene = new GameObject("Scene");
			scene.SetActive(false);
			GameObject appObject = new GameObject("TheApp");
			appObject.transform.SetParent(scene.transform, false);
			BootstrapTheApp app = appObject.AddComponent<BootstrapTheApp>();
			app.backgroundStuff = Stuff("Background");
			app.animationStuff = Stuff("Animation");
			app.mainStuff = Stuff("Main");
			app.startupTarget = Target(app.mainStuff.canvas, "StartupTarget");
			app.HUD_Target = Target(app.mainStuff.canvas, "HUDTarget");
			app.startupModules = ScriptableObject.CreateInstance<ModuleModelSet>();
			app.startupModules.dataSet = new List<ModuleModel>();
			foreach (Type module in StartupModules) {
				app.startupModules.dataSet.Add(new ModuleModel { name = module.Name, enabled = true, prefab = Placeholder.Make(module) });
			}

			app.gamesBridge = UnityEngine.Object.Instantiate(Placeholder.Make<GamesManager>(), scene.transform, false).GetComponent<GamesManager>();

			scene.SetActive(true);
			return app;
		}

		private static BootstrapTheApp.TheStuff Stuff(string name) {
			BootstrapTheApp.TheStuff stuff = new BootstrapTheApp.TheStuff();
			stuff.camera = new GameObject(name + "Camera").AddComponent<Camera>();
			GameObject canvas = new GameObject(name + "Canvas");
			canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
			stuff.canvas = canvas.AddComponent<Canvas>();
			stuff.canvasScaler = canvas.AddComponent<CanvasScaler>();
			stuff.target = Target(stuff.canvas, name + "Target");
			return stuff;
		}

		private static RectTransform Target(Canvas canvas, string name) {
			GameObject target = new GameObject(name);
			RectTransform rect = target.AddComponent<RectTransform>();
			rect.SetParent(canvas.transform, false);
			return rect;
		}
	}
}
