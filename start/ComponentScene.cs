using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using Fenremex.App.IAP;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.TDD;
using Fenremex.TDD.Modules;
using Fenremex.TheApp.Modules;

namespace Fenremex.Start {

	/// <summary>
	/// Does the part of one of the maker's component scenes (ux_*): TDDInitializer with its cameras
	/// and canvas, the event system, the default launch config it loads from Resources with the module prefabs such
	/// scenes inject, the case navigator prefab, and the scene's own object.
	/// </summary>
	public static class ComponentScene {

		/// <summary>
		/// The launch config's modules, in order: a later module's binding replaces an earlier one,
		/// so the mock modules come after the app's modules they stand in for.
		/// </summary>
		public static readonly Type[] LaunchModules = {
			typeof(i18nModule),
			typeof(i18nModuleMock),
			typeof(UserModuleMock),
			typeof(NetworkModule),
			typeof(IAPModule),
			typeof(Skins),
			typeof(ContentIcons),
			typeof(ImageZoomHolder),
		};

		/// <summary>
		/// The components at the root of the prefabs the scenes hold, keyed as in TheScene.
		/// </summary>
		public static readonly Dictionary<string, Type[]> PrefabRoots = new Dictionary<string, Type[]> {
			{ "ux_BattleEndscreen.screenBuilder", new[] { typeof(Fenremex.App.SplashBattle.BattleEndScreen) } },
			{ "ux_GoodieGrid/goodieGrid/goodieListBuilder/itemPrefab", new[] { typeof(Fenremex.App.GoodieShop.GoodieShopItem) } },
			{ "ux_FeaturedMissionPanel/prefab_FeaturedMissionPanel", new[] { typeof(Fenremex.App.Mission.MissionItem), typeof(MissionItemLayout) } },
			{ "ux_MissionListItem/prefab_MissionListItem", new[] { typeof(Fenremex.App.Mission.MissionItem), typeof(MissionItemLayout) } },
		};

		/// <summary>
		/// What a scene's inspector sets on its object: the assets it holds and its test-case urls.
		/// </summary>
		public static readonly Dictionary<string, Action<GameObject>> SceneValues = new Dictionary<string, Action<GameObject>> {
			{ "ux_BattleItem", scene => scene.GetComponent<Fenremex.TDD.UX.ux_BattleItem>().dataSet = Avatars() },
			{ "ux_BattleEndscreen", scene => scene.GetComponent<ux_BattleEndscreen>().imagesSet = ContentIcons.Icons("avatar_1", "avatar_2") },
		};

		public static GameObject Build(string name) {
			Type sceneType = typeof(TDDInitializer).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
			if (sceneType == null) throw new ArgumentException("no scene " + name);

			foreach (KeyValuePair<string, Type[]> root in TheScene.ScreenRoots.Concat(PrefabRoots)) Placeholder.Roots[root.Key] = root.Value;
			Placeholder.Assets[typeof(Fenremex.App.SplashBattle.BattleItemStatusSet)] = BattleStatuses.Set;
			AnimationClips.Register();

			ModuleModelSet launchConfig = ScriptableObject.CreateInstance<ModuleModelSet>();
			launchConfig.dataSet = new List<ModuleModel>();
			foreach (Type module in LaunchModules) {
				launchConfig.dataSet.Add(new ModuleModel { name = module.Name, enabled = true, prefab = Placeholder.Make(module) });
			}
			PointAtServer(launchConfig.dataSet[1].prefab.GetComponent<i18nModuleMock>());
			Resources.Register("LaunchConfig/TDD_Default_LaunchConfig", launchConfig);
			Resources.Register("prefab_TDD_Case_Navigator", Placeholder.Make<TestCaseNavigator>());

			GameObject scene = new GameObject("Scene");
			scene.SetActive(false);
			GameObject initializerObject = new GameObject("TDDInitializer");
			initializerObject.transform.SetParent(scene.transform, false);
			initializerObject.AddComponent<RectTransform>();
			TDDInitializer initializer = initializerObject.AddComponent<TDDInitializer>();
			initializer.mainCamera = new GameObject("MainCamera").AddComponent<Camera>();
			GameObject canvas = new GameObject("MainCanvas");
			canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
			initializer.mainCanvas = canvas.AddComponent<Canvas>();
			initializer.mainCanvasScaler = canvas.AddComponent<CanvasScaler>();
			GameObject eventSystem = new GameObject("EventSystem");
			eventSystem.transform.SetParent(scene.transform, false);
			eventSystem.AddComponent<UnityEngine.EventSystems.EventSystem>();
			eventSystem.AddComponent<Fenremex.App.Arcade.SensitivityAdjuster>();
			GameObject sceneObject = UnityEngine.Object.Instantiate(Placeholder.Make(sceneType), scene.transform, false);
			sceneObject.name = name;
			Action<GameObject> values;
			if (SceneValues.TryGetValue(name, out values)) values(sceneObject);
			scene.SetActive(true);
			return sceneObject;
		}

		private static UserAvatarModelSet Avatars() {
			UserAvatarModelSet set = ScriptableObject.CreateInstance<UserAvatarModelSet>();
			set.avatarItems = new[] {
				new Fenremex.App.User.UserAvatarModel { avatar_id = "1", avatar_url = "/img/avatar-1.png", sprite = Resources.Load<Sprite>("avatar_1") },
				new Fenremex.App.User.UserAvatarModel { avatar_id = "2", avatar_url = "/img/avatar-2.png", sprite = Resources.Load<Sprite>("avatar_2") }
			};
			// Loaded as the asset would be: its lookup is built when it is enabled.
			return UnityEngine.Object.Instantiate(set);
		}

		/// <summary>
		/// The mock locale module's URLs and client as the app's own settings give them.
		/// </summary>
		private static void PointAtServer(i18nModuleMock mock) {
			ILocaleConfiguration settings = new LocaleConfigurationBridge();
			mock.URL_LOGIN = settings.URL_LOGIN;
			mock.URL_API = settings.URL_API;
			mock.URL_WSS = settings.URL_WSS;
			mock.URL_TEST_DATA = settings.URL_TEST_DATA;
			mock.CLIENT_ID = settings.CLIENT_ID;
			mock.CLIENT_SECRET = settings.CLIENT_SECRET;
		}
	}
}
