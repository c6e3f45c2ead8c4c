/*
 * Boots the test scene by acting as the root module of a new object graph. It owns the bus and
 * provides cameras, canvas, animation target, configuration, modelizer and games bridge to the
 * graph. Awake picks a phone or tablet layout, sets up the cameras, creates the configuration,
 * graph, bus and modelizer, then instantiates the startup modules from a launch configuration with
 * per-module overrides. As bus delegate it runs delayed publishes and registrations at the end of
 * the frame through coroutines.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

using Fenremex.App;
using Fenremex.App.Bridges;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;

using Fenremex.Core.Modelize;
using Fenremex.Core;
using Fenremex.Core.Logging;
using System.Linq;


namespace Fenremex.TDD
{
    [SingletonModule]
    public class TDDInitializer : MonoBehaviour, IBusDelegate, IScreenPrefabChooser
    {
        private static SmartLogger logger = SmartLogger.GetLogger<TDDInitializer>();

        protected ObjectGraph graph;

        private Bus bus;

        public Canvas mainCanvas;
        public CanvasScaler mainCanvasScaler;
        public Camera mainCamera;
        public Camera backgroundCamera;
        public Camera animationCamera;
        public RectTransform animationTarget;

        public GamesManager gamesBridge;

        private RectTransform startupTarget;

        private bool isTablet;

        /// <summary>
        /// Tablet when the inspector's screen size is tablet, phone for any other value.
        /// </summary>
        ScreenSize IScreenPrefabChooser.WhichOne 
        { 
            get 
            {
                return this.isTablet ? ScreenSize.tablet : ScreenSize.phone; 
            }
        }

        [Provides(Name = "mainCamera")]
        public Camera provideMainCamera()
        {
            return mainCamera;
        }

        [Provides(Name = "mainCanvas")]
        public Canvas provideMainCanvas()
        {
            return mainCanvas;
        }

        [Provides(Name = "go://animation-target")]
        public RectTransform provideAnimationTarget()
        {
            return animationTarget;
        }

        [Provides, Singleton]
        public Bus provideBus()
        {
            return bus;
        }

        [Tooltip("Works only in Editor mode.")]
        public ScreenSize screenSize;

        [Provides]
        public IScreenPrefabChooser provideIScreenPrefabChooser()
        {
            return this;
        }

        [Provides, Singleton]
        public IGamesBridge provideGamesBridge()
        {
            return gamesBridge;
        }

        /// <summary>
        /// Both are created in Awake; their providers return whatever these fields hold at the
        /// moment they are resolved.
        /// </summary>
        IConfiguration config;
        IModelizer modelizer;

        [Singleton, Provides]
        public IConfiguration provideConfiguration()
        {
            return config;
        }

        [Provides, Singleton]
        public IModelizer provideModelizer()
        {
            return modelizer;
        }

        void Awake()
        {
            // Every later step reads isTablet, so it is set first.
            isTablet = this.screenSize == ScreenSize.tablet;

            SetupCameraAndCanvas();

            config = new TheApp.ConfigurationImpl(this.isTablet);


            // The graph is built with this object as its module, so the provider methods here
            // serve the bus, cameras and the rest. The graph also becomes the main one.
            ObjectGraph.main = graph = ObjectGraph.Create(this);

            bus = new Bus(this);

            graph.RegisterModules(typeof(DatabaseManager));

            modelizer = new Modelizer();

            // Resolves NavigationStackV2 up front so it exists before the startup modules are
            // created; the returned instance is not kept.
            graph.Get<NavigationStackV2>();

            LoadStartupModules();
        }

        void SetupCameraAndCanvas()
        {
            logger.Info("----- the device is {0}", this.isTablet? "tablet" : "phone");

            // Only tablets change anything here: every camera gets orthographic size 10.24 and the
            // canvas a 1536×2048 reference resolution, while phones keep the scene values. The
            // background and animation cameras are optional; the main camera and the scaler are
            // required.
            if (this.isTablet)
            {
                if (this.backgroundCamera != null)
                {
                    this.backgroundCamera.orthographicSize = 10.24f;
                }

                if (this.animationCamera != null)
                {
                    this.animationCamera.orthographicSize = 10.24f;
                }

                this.mainCamera.orthographicSize = 10.24f;
                this.mainCanvasScaler.referenceResolution = new Vector2(1536, 2048);
            }
        }

        void LoadStartupModules(){

            var ui_target = this.gameObject.GetComponent<RectTransform>();

            // The Startup object has zero anchors and size and sits under this object; every
            // startup module is parented to it.
            GameObject go = new GameObject();
            RectTransform rt = go.AddComponent<RectTransform>();
            //add a RectTransform to establish the target
            rt.name = "Startup";
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.zero;
            rt.sizeDelta = Vector2.zero;
            rt.SetParent(ui_target, false);

            RectTransformsProvider rtp = go.AddComponent<RectTransformsProvider>();
            rtp.slots = new RectTransformItem[1] {
                new RectTransformItem { 
                    name = "go://ui-target",
                    target = ui_target
                }
            };

            Dictionary<string, ModuleModel> overrideModelItems = new Dictionary<string, ModuleModel>();
            ModuleModelSet set = Resources.Load<ModuleModelSet>("LaunchConfig/TDD_Default_LaunchConfig");

            var overrideConfig = Resources.Load<ModuleModelSet>("LaunchConfig/Override");

            if (overrideConfig != null && overrideConfig.dataSet != null){
                // Only enabled overrides are kept, keyed by name, so a disabled override cannot
                // turn off a default module. Two enabled overrides with the same name make
                // ToDictionary throw.
                overrideModelItems = overrideConfig.dataSet.Where(m => m.enabled).ToDictionary(m => m.name);
            }

             foreach (var item in set.dataSet)
            {
                //Configuration overriding
                ModuleModel finalModelItem = item;

                // A matching override replaces the whole entry, prefab and enabled flag included.
                // Example: a disabled default "X" with an enabled override "X" is created from the
                // override's prefab.
                if (overrideModelItems.ContainsKey(finalModelItem.name))
                {
                    logger.Debug("using override config: {0}", finalModelItem.name);
                    finalModelItem = overrideModelItems[finalModelItem.name];
                }

                if (!finalModelItem.enabled)
                    continue;

                logger.Debug("Creating module: '{0}'", finalModelItem.name);
                var obj = Instantiate(finalModelItem.prefab);
                RectTransform trans = obj.GetComponent<RectTransform>();
                trans.SetParent(rt, false);
            }
        } 

        public void DelayedPublish(string command, object source)
        {
            StartCoroutine(DelayedPublishWorker(command, source));
        }

        public void DelayedRegister(object target)
        {
            StartCoroutine(DelayedRegisterWorker(target));
        }

        /// <summary>
        /// Waits until the end of the current frame before publishing. The coroutine runs on this
        /// component, so it stops if this object is destroyed first.
        /// </summary>
        IEnumerator DelayedPublishWorker(string command, object source)
        {
            yield return new WaitForEndOfFrame();
            bus.Publish(command, source);
        }

        IEnumerator DelayedRegisterWorker(object target)
        {
            yield return new WaitForEndOfFrame();
            bus.Register(target);
        }
    }
}
