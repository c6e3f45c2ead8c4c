using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Fenremex.App;
using Fenremex.App.Bridges;
using Fenremex.Core;
using Fenremex.Core.Logging;
using Fenremex.Core.Modelize;
using Fenremex.Core.Network;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;

namespace Fenremex.TheApp {

	/// <summary>
	/// Builds the object graph and provides the shared services, so it must wake before any module
	/// that asks for them.
	/// </summary>
	[SingletonModule]
	public class BootstrapTheApp : MonoBehaviour, IScreenPrefabChooser, IBusDelegate {

		private const string kIsStagingKey = "isStaging";

		[System.Serializable]
		public class TheStuff {
			public Camera camera;
			public Canvas canvas;
			public CanvasScaler canvasScaler;
			public RectTransform target; // the target is used in places where we need to add existing components to canvas
		}

		protected ObjectGraph graph;

		private bool isTablet;
		private SmartLogger logger = SmartLogger.GetLogger<BootstrapTheApp>();

		public TheStuff backgroundStuff; // links to background camera and canvas on screen
		public TheStuff animationStuff; // links to animation camera and canvas on screen
		public TheStuff mainStuff; // links to ui camera and canvas on screen
		public RectTransform startupTarget; // where to insert, when ObjectGraph instantiates a startup module

		public RectTransform HUD_Target; 

		public ModuleModelSet startupModules; // list of modules we would like the Object Graph to setup for us

		[Tooltip("Works only in Editor mode.")]
		public ScreenSize screenSize;

		// internals
		
		private Bus bus;
		private IConfiguration config;
		private IModelizer modelizer;

		public GamesManager gamesBridge;

		#region ModuleProvider

		/// <summary>
		/// The value is fixed when Awake runs and is not checked again later.
		/// </summary>
		ScreenSize IScreenPrefabChooser.WhichOne {
			get {
				return isTablet ? ScreenSize.tablet : ScreenSize.phone;
			}
		}

		[Provides(Name="go://ui-target")]
		public RectTransform provideUITarget() {
			return mainStuff.target;
		}

		[Provides(Name="go://hud-target")]
		public RectTransform provideHUDTarget() {
			return HUD_Target;
		}

		[Provides(Name="go://animation-target")]
		public RectTransform provideAnimationTarget() {
			return animationStuff.target;
		}

		[Provides(Name="go://RoomTopLayer")]
		public RectTransform provideRoomTopLayer() {
			return mainStuff.target;
		}

		[Provides(Name="mainCamera")]
		public Camera provideMainCamera() {
			return mainStuff.camera;
		}

		[Provides(Name="mainCanvas")]
		public Canvas provideMainCanvas() {
			return mainStuff.canvas;
		}

		[Singleton][Provides]
		public Bus provideBus() {
			return bus;
		}

		[Provides]
		public IScreenPrefabChooser provideIScreenPrefabChooser() {
			return this;
		}
    
		[Singleton][Provides]
		public IGamesBridge provideGamesBridge() {
			return gamesBridge;
		}

		[Singleton][Provides]
		public IConfiguration provideConfiguration() {
			return config;
		}

		[Singleton][Provides]
		public IModelizer providerModelizer() {
			return modelizer;
		}
		#endregion

		#region Unity::Lifecycle

		/// <summary>
		/// Order matters: device detection comes first because the configuration takes isTablet,
		/// and the configuration comes before the graph because the graph's providers return it.
		/// </summary>
		void Awake() {
			SetupCameraAndCanvas();
			config = new ConfigurationImpl(isTablet);

			// Check if we need to flush user_id from PlayerPrefs, then update the current staging state.
			if(PlayerPrefs.HasKey(kIsStagingKey)) {
				var isStaging = PlayerPrefs.GetInt(kIsStagingKey) == 1 ? true : false;
				if(config.IsStaging != isStaging) {
					PlayerPrefs.DeleteKey("current_user_id");
				}
			}
			// Written on every launch so the next launch can compare against it.
			PlayerPrefs.SetInt(kIsStagingKey, config.IsStaging ? 1 : 0);

			// ok. this sets up the app here
			ObjectGraph.main = graph = ObjectGraph.Create(this);

			// The bus uses this object as its delegate, so delayed publishing and registration run
			// as coroutines here.
			bus = new Bus(this);

			graph.RegisterModules(typeof(DatabaseManager)); // application may use a local copy of user.db

			modelizer = new Modelizer();

			// lets make sure I am available across the app
			graph.Get<NavigationStackV2>();
			
			SetupLogging();
			StartCoroutine(LoadStartupModules());
		}

		/// <summary>
		/// A local logging prefab is used when present; the remote logger is added only for staging
		/// builds that also have a URL.
		/// </summary>
		private void SetupLogging() {
			GameObject loggingPrefab = null;
			loggingPrefab = Resources.Load<GameObject>(config.IsStaging ? "prefab_Logging_Staging" : "prefab_Logging_Master");
			if(loggingPrefab != null) {
				GameObject module = Instantiate(loggingPrefab) as GameObject;
				RectTransform moduleTransform = module.GetComponent<RectTransform>();
				moduleTransform.SetParent(startupTarget, false);
			}

			// Remote Logging
			bool useRemoteLogging = config.IsStaging ? true : false;
			if(useRemoteLogging && !string.IsNullOrEmpty(config.RemoteLoggingUrl)) {
				GameObject loggingPrefabRemote = Resources.Load<GameObject>("prefab_Logging_Remote");
				GameObject module = Instantiate(loggingPrefabRemote) as GameObject;
				RectTransform moduleTransform = module.GetComponent<RectTransform>();

				// Initialize the remote logging delegate with the necessary info needed from the configuration.
				module.GetComponent<RemoteLoggingConfig>().Initialize(config);
				
				moduleTransform.SetParent(startupTarget, false);
			}
		}

		/// <summary>
		/// On platforms other than Android this call fails, because the detection goes through
		/// Android JNI.
		/// </summary>
		void DetectDevice() {
			isTablet = DeviceDetection.isTablet();
		}

		void SetupCameraAndCanvas() {
			DetectDevice();
			logger.Info("----- the device is {0}", isTablet ? "tablet" : "phone");

			// Tablets get a larger orthographic size and the reference resolution is set to
			// 1536x2048; phones keep the scene's values.
			if(isTablet) {
				// we need to re-setup all cameras and set their orthographic size
				// as well as all screen canvas
				backgroundStuff.camera.orthographicSize = 10.24f;
				animationStuff.camera.orthographicSize = 10.24f;
				mainStuff.camera.orthographicSize = 10.24f;

				animationStuff.canvasScaler.referenceResolution = new Vector2(1536, 2048);
				mainStuff.canvasScaler.referenceResolution = new Vector2(1536, 2048);
			}
		}

		/// <summary>
		/// Each startup module is given its own frame, and a disabled module still uses up one
		/// frame.
		/// </summary>
		IEnumerator LoadStartupModules() {
			foreach(ModuleModel moduleInfo in startupModules.dataSet) {
				yield return new WaitForEndOfFrame();
				if(!moduleInfo.enabled) continue;

				GameObject moduleInstance = Instantiate(moduleInfo.prefab) as GameObject;
				RectTransform module = moduleInstance.GetComponent<RectTransform>();
				module.SetParent(startupTarget, false);
			}
		}

		#endregion

		#region IBusDelegate

		public void DelayedPublish(string command, object source) {
			StartCoroutine(DelayedPublishWorker(command, source));
		}

		public void DelayedRegister(object target) {
			StartCoroutine(DelayedRegisterWorker(target));
		}

		/// <summary>
		/// Waits until the end of the current frame before publishing, which lets subscribers that
		/// are created this frame register first.
		/// </summary>
		private IEnumerator DelayedPublishWorker(string command, object source) {
			yield return new WaitForEndOfFrame();
			bus.Publish(command, source);
		}

		private IEnumerator DelayedRegisterWorker(object target) {
			yield return new WaitForEndOfFrame();
			bus.Register(target);

		}
		#endregion

	}
}
