/*
 * Assembles a test scene for a component named by its type: Build first fills the shared static
 * tables (Placeholder.Roots from TheScene.ScreenRoots, PrefabRoots and SameAsApp,
 * Placeholder.Assets, animation clips), then registers a launch config and case navigator in
 * Resources, and only then makes objects. All objects are built under an inactive "Scene" root,
 * and the scene object gets its SceneValues entry before the root is switched on. The
 * registrations are static and written with indexers, so a second Build overwrites the first one's
 * entries. The private helpers make the asset sets that SceneValues hands to the scene components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using Fenremex.App.AvatarShop.Example;
using Fenremex.App.Catapult;
using Fenremex.App.IAP;
using Fenremex.App.UI;
using Fenremex.App.User;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.TDD;
using Fenremex.TDD.Modules;
using Fenremex.TDD.UX;
using Fenremex.TheApp.Modules;

namespace Fenremex.Start {

	/// <summary>
	/// Does the part of one of the maker's component scenes (ux_*): TDDInitializer with its camera,
	/// canvas and games bridge, the event system, the default launch config it loads from Resources
	/// with the module prefabs such scenes inject, the case navigator prefab, and the scene's own
	/// object with what its scene holds.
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
			{ "ux_UserTile/UserTile", new[] { typeof(Fenremex.App.UserTile.UserTile) } },
			{ "ux_AvatarShopGrid/avatarGrid/avatarListBuilder/itemPrefab", new[] { typeof(Fenremex.App.AvatarShop.AvatarItemComponent.AvatarItem) } },
			{ "ux_ScreenHUD/hudScreen", new[] { typeof(ScreenHUD_UI) } },
			{ "ux_AddingAll/list/itemPrefab", new[] { typeof(ButtonWithOptionalIcon), typeof(GenericButton) } },
			{ "ux_AvatarInventoryGrid/avatarGrid/avatarListBuilder/itemPrefab", new[] { typeof(Fenremex.App.AvatarShop.AvatarItemComponent.AvatarItem) } },
			{ "ux_LevelUp/levelUp", new[] { typeof(Fenremex.App.LevelUp.LevelUp), typeof(AnimationEvents) } },
			{ "ux_LRUDataStructure/ImageListBuilder/itemPrefab", new[] { typeof(Image) } },
			{ "ux_LRUDataStructure_Audio/AudioListBuilder/itemPrefab", new[] { typeof(AudioButton) } },
		};

		/// <summary>
		/// The scenes' objects that hold the same prefab as one of the app's screens or their parts,
		/// by their path in the scene: the screen builder's field in TheScene, or the part's path.
		/// </summary>
		public static readonly Dictionary<string, string> SameAsApp = new Dictionary<string, string> {
			{ "ux_AdaptiveMathCalculator/screen", "QuestionScreensWorkflow.calculatorQuestionScreen" },
			{ "ux_QuestionType_ColoringPicture/ColoringPictureQuestionScreen", "QuestionScreensWorkflow.coloringPictureScreen" },
			{ "ux_QuestionType_DragnDrop/screen", "QuestionScreensWorkflow.dragnDropQuestionScreen" },
			{ "ux_QuestionType_FillInBlanks/FillInBlanksQuestionManager", "QuestionScreensWorkflow.fillInBlanksScreen" },
			{ "ux_QuestionType_Highlight/HighlightQuestionManager", "QuestionScreensWorkflow.highlightScreen" },
			{ "ux_QuestionType_Memory/MemoryQuestionManager", "QuestionScreensWorkflow.memoryScreen" },
			{ "ux_BubblePopper/screen", "QuestionScreensWorkflow.bubblePopperScreen" },
			{ "ux_PuzzleGame/PuzzleGame", "QuestionScreensWorkflow.puzzleScreen" },
			{ "ux_ChoiceQuestionPanel/choiceQuestion", "BasicTextAnswerQuestionScreen/textAnswers" },
			{ "ux_SplashBattleHeader/header", "SplashBattleMissionPlayer/missionHeader" },
			{ "ux_ChangeAvatarScreen/changeAvatarScreen", "StudentWorkflow.avatarChangeScreen" },
			{ "ux_SettingsScreen/screen", "LoginWorkflow.settingsScreen" },
			{ "ux_ThreeWayQ/proxy", "QuestionScreensWorkflow.laneSwitcherScreen" },
			{ "ux_StudentWorkflow/workflow", "AppWorkflowManager.studentWorkflowBuilder" },
		};

		/// <summary>
		/// What a scene's inspector sets on its object: the assets it holds and its test-case urls;
		/// and the prefab parts beside it that its scene holds in place, before it wakes.
		/// </summary>
		public static readonly Dictionary<string, Action<GameObject>> SceneValues = new Dictionary<string, Action<GameObject>> {
			{ "ux_BattleItem", scene => scene.GetComponent<ux_BattleItem>().dataSet = Avatars() },
			{ "ux_UserTile", scene => scene.GetComponent<ux_UserTile>().avatars = Avatars() },
			{ "ux_Avatar", scene => scene.GetComponent<ux_Avatar>().dataSet = Avatars() },
			{ "ux_AvatarItem", scene => scene.GetComponent<ux_AvatarItem>().imagesSet = Avatars() },
			{ "ux_AvatarBuyDialoguePopup", scene => scene.GetComponent<ux_AvatarBuyDialoguePopup>().imagesSet = Avatars() },
			{ "ux_AvatarItemProfile", scene => scene.GetComponent<ux_AvatarItemProfile>().imagesSet = Avatars() },
			{ "ux_ProfileChildScreen", scene => scene.GetComponent<Fenremex.App.ProfileChild.ux_ProfileChildScreen>().imagesSet = Avatars() },
			{ "ux_AnswerButton", scene => scene.GetComponent<ux_AnswerButton>().mockAudio = Sounds(2) },
			{ "ux_AudioButton", scene => scene.GetComponent<ux_AudioButton>().dataList = Sounds(3) },
			{ "ux_AddingAll", scene => scene.GetComponent<ux_AddingAll>().sceneFile = SceneList() },
			{ "ux_SQLiteExample", scene => Label(scene.GetComponent<ux_SQLiteExample>().addRemoveButton, "add") },
			{ "ux_Buttons", scene => scene.GetComponent<ux_Buttons>().dataSet = Buttons("Start", "Stop") },
			{ "ux_BattleEndscreen", scene => scene.GetComponent<ux_BattleEndscreen>().imagesSet = ContentIcons.Icons("avatar_1", "avatar_2") },
			{ "ux_AnswerResultFeedback", scene => scene.GetComponent<ux_AnswerResultFeedback>().testCaseURL = "/splash-battle/progress" },
			{ "ux_SplashBattleHeader", scene => scene.GetComponent<ux_SplashBattleHeader>().testCaseURL = "/splash-battle/progress" },
			{ "ux_ChoiceQuestionPanel", scene => scene.GetComponent<ux_ChoiceQuestionPanel>().testCaseURL = "/mission/question-type/select" },
			{ "ux_MissionPlaylist", scene => scene.GetComponent<ux_MissionPlaylist>().testCaseUrl = "/mission/playlist" },
			{ "ux_ProgressExample", scene => scene.GetComponent<ux_ProgressExample>().TestCaseUrl = "/mission/progress" },
			{ "ux_BoardsTester", scene => scene.GetComponent<ux_BoardsTester>().controller = Display<BoardsDisplayTypeController>(scene, MinigameScenes.Boards(MinigameScenes.Dent())) },
			{ "ux_CansTester", scene => scene.GetComponent<ux_CansTester>().controller = Display<CansDisplayTypeController>(scene, MinigameScenes.Cans(MinigameScenes.Dent())) },
			{ "ux_PanelsTester", scene => scene.GetComponent<ux_PanelsTester>().controller = Display<PanelsDisplayTypeController>(scene, MinigameScenes.Panels(MinigameScenes.Dent())) },
			{ "ux_ParentAccountTile", scene => AccountTileLayout.Hold(scene.transform.Find("ParentAccountTile")) },
			{ "ux_LiveBattleRoom", scene => UnityEngine.Object.Instantiate(Placeholder.Make(TheScene.ScreenRoots["LiveBattleMissionPlayer.roomScreen"]), scene.transform, false) },
		};

		/// <summary>
		/// Looks the scene up by simple type name among the Component types of the assembly that
		/// holds TDDInitializer. FirstOrDefault takes whichever match GetTypes lists first if two
		/// types share a name. An unknown name throws before any shared table is touched.
		/// </summary>
		public static GameObject Build(string name) {
			Type sceneType = typeof(TDDInitializer).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
			if (sceneType == null) throw new ArgumentException("no scene " + name);

			// Concat puts PrefabRoots after ScreenRoots, so on a key both hold, the PrefabRoots
			// entry is written last and wins.
			foreach (KeyValuePair<string, Type[]> root in TheScene.ScreenRoots.Concat(PrefabRoots)) Placeholder.Roots[root.Key] = root.Value;
			// Runs after the loop above, so a key that SameAsApp maps also overwrites any entry
			// the loop wrote for it.
			foreach (KeyValuePair<string, string> same in SameAsApp) HoldSame(same.Key, same.Value);
			// Registered before the first Placeholder.Make call below, so every placeholder made
			// in this method is made after these tables are filled.
			Placeholder.Assets[typeof(Fenremex.App.SplashBattle.BattleItemStatusSet)] = BattleStatuses.Set;
			AnimationClips.Register();

			// Modules are added in LaunchModules order and all enabled. Each prefab is a
			// placeholder built from the module type.
			ModuleModelSet launchConfig = ScriptableObject.CreateInstance<ModuleModelSet>();
			launchConfig.dataSet = new List<ModuleModel>();
			foreach (Type module in LaunchModules) {
				launchConfig.dataSet.Add(new ModuleModel { name = module.Name, enabled = true, prefab = Placeholder.Make(module) });
			}
			// Index 1 relies on i18nModuleMock being second in LaunchModules. Reordering that
			// array makes this GetComponent look at another module's prefab.
			PointAtServer(launchConfig.dataSet[1].prefab.GetComponent<i18nModuleMock>());
			Resources.Register("LaunchConfig/TDD_Default_LaunchConfig", launchConfig);
			Resources.Register("prefab_TDD_Case_Navigator", Placeholder.Make<TestCaseNavigator>());

			// The root stays inactive until every reference and SceneValues entry is set. Unity
			// defers Awake on objects whose parent is inactive, so nothing under it wakes with
			// half-set fields.
			GameObject scene = new GameObject("Scene");
			scene.SetActive(false);
			GameObject initializerObject = new GameObject("TDDInitializer");
			initializerObject.transform.SetParent(scene.transform, false);
			initializerObject.AddComponent<RectTransform>();
			TDDInitializer initializer = initializerObject.AddComponent<TDDInitializer>();
			// The camera and canvas objects are not parented under the root, so they are active at
			// once and not switched by it.
			initializer.mainCamera = new GameObject("MainCamera").AddComponent<Camera>();
			GameObject canvas = new GameObject("MainCanvas");
			// Sized to the screen's pixel size at the moment Build runs.
			canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
			initializer.mainCanvas = canvas.AddComponent<Canvas>();
			initializer.mainCanvasScaler = canvas.AddComponent<CanvasScaler>();
			// The placeholder prefab is instantiated under the root, and the component is taken
			// from the instance, not from the prefab.
			initializer.gamesBridge = UnityEngine.Object.Instantiate(Placeholder.Make<Fenremex.App.Bridges.GamesManager>(), scene.transform, false).GetComponent<Fenremex.App.Bridges.GamesManager>();
			// Points the bridge instance's scene loaders at the minigame scene names and registers
			// those scenes' builders.
			MinigameScenes.Register(initializer.gamesBridge);
			GameObject eventSystem = new GameObject("EventSystem");
			eventSystem.transform.SetParent(scene.transform, false);
			eventSystem.AddComponent<UnityEngine.EventSystems.EventSystem>();
			eventSystem.AddComponent<Fenremex.App.Arcade.SensitivityAdjuster>();
			GameObject sceneObject = UnityEngine.Object.Instantiate(Placeholder.Make(sceneType), scene.transform, false);
			// Unity names an instance "<name>(Clone)". Renaming it back to the type name keeps it
			// matching the scene's own name.
			sceneObject.name = name;
			Action<GameObject> values;
			// Scenes without an entry get no extra values. Entries run while the root is still
			// inactive.
			if (SceneValues.TryGetValue(name, out values)) values(sceneObject);
			scene.SetActive(true);
			// Returns the scene's own object, not the "Scene" root that holds it.
			return sceneObject;
		}

		/// <summary>
		/// Copies an app screen's roots and part roots onto a scene path. A dotted app key (a
		/// screen builder field) must exist in ScreenRoots with at least one type, because
		/// root[0].Name becomes the prefix for its parts. An undotted key (a part path) is its own
		/// prefix, and its root may be absent, in which case only the parts are copied.
		/// </summary>
		private static void HoldSame(string path, string app) {
			Type[] root;
			TheScene.ScreenRoots.TryGetValue(app, out root);
			string prefix = app.Contains('.') ? root[0].Name : app;
			if (root != null) Placeholder.Roots[path] = root;
			// Only strict descendants match prefix + "/". Substring keeps the leading slash. For
			// example, a part key "BasicTextAnswerQuestionScreen/textAnswers/x" under app
			// "BasicTextAnswerQuestionScreen/textAnswers" becomes
			// "ux_ChoiceQuestionPanel/choiceQuestion/x".
			foreach (KeyValuePair<string, Type[]> part in TheScene.ScreenRoots.Where(r => r.Key.StartsWith(prefix + "/")).ToList()) {
				Placeholder.Roots[path + part.Key.Substring(prefix.Length)] = part.Value;
			}
		}

		/// <summary>
		/// One of the catapult's target displays, as the scene holds it in place of the blank one:
		/// with no player to follow, its camera stays still.
		/// </summary>
		private static T Display<T>(GameObject scene, GameObject prefab) where T : Component {
			// The scene object must have a child named "controller". Destroy is deferred to the
			// end of the frame, so that child is still in the hierarchy while the rest of this
			// call runs.
			UnityEngine.Object.Destroy(scene.transform.Find("controller").gameObject);
			GameObject display = UnityEngine.Object.Instantiate(prefab, scene.transform, false);
			// The search includes inactive objects (true), since the scene root is still inactive
			// when SceneValues run. The display must hold a CatapultWorldCamera, which Aim adds to
			// its camera.
			display.GetComponentInChildren<CatapultWorldCamera>(true).enabled = false;
			return display.GetComponent<T>();
		}

		/// <summary>
		/// Builds a new set on each call with three models whose id, url and Resources sprite share
		/// a number, e.g. id "2", "/img/avatar-2.png", sprite "avatar_2".
		/// </summary>
		private static UserAvatarModelSet Avatars() {
			UserAvatarModelSet set = ScriptableObject.CreateInstance<UserAvatarModelSet>();
			set.avatarItems = new[] {
				new UserAvatarModel { avatar_id = "1", avatar_url = "/img/avatar-1.png", sprite = Resources.Load<Sprite>("avatar_1") },
				new UserAvatarModel { avatar_id = "2", avatar_url = "/img/avatar-2.png", sprite = Resources.Load<Sprite>("avatar_2") },
				new UserAvatarModel { avatar_id = "3", avatar_url = "/img/avatar-3.png", sprite = Resources.Load<Sprite>("avatar_3") }
			};
			// Loaded as the asset would be: its lookup is built when it is enabled.
			return UnityEngine.Object.Instantiate(set);
		}

		/// <summary>
		/// The maker's list of the component scenes, as the scene-list scene reads it.
		/// </summary>
		private static TestableItemList SceneList() {
			// Takes every Component type in the assembly whose name starts with "ux_", sorted by
			// name. Each becomes a scene path, e.g. ux_Avatar gives
			// "Assets/Scenes/ux_Avatar.unity".
			IEnumerable<string> names = typeof(TDDInitializer).Assembly.GetTypes().Where(t => t.Name.StartsWith("ux_") && typeof(Component).IsAssignableFrom(t)).Select(t => t.Name).OrderBy(n => n);
			SimpleJson.JsonArray scenes = new SimpleJson.JsonArray();
			scenes.AddRange(names.Select(n => "Assets/Scenes/" + n + ".unity"));
			SimpleJson.JsonObject json = new SimpleJson.JsonObject();
			json["scenes"] = scenes;
			TestableItemList list = ScriptableObject.CreateInstance<TestableItemList>();
			// The scene list is one test case titled "Scenes", whose JSON data is an object with a
			// "scenes" array of those paths.
			list.testCases = new[] { new TestableItem { title = "Scenes", jsonData = json.ToString() } };
			return list;
		}

		/// <summary>
		/// Gives the button a caption by adding a new child object with a Text holding the given
		/// string.
		/// </summary>
		private static void Label(Button button, string text) {
			Text label = new GameObject("Text").AddComponent<Text>();
			label.transform.SetParent(button.transform, false);
			label.text = text;
		}

		/// <summary>
		/// Counts from 1 to count inclusive. Sounds(2) adds "/audio/sound-1.mp3" and
		/// "/audio/sound-2.mp3" with the clips "sound_1" and "sound_2", and a count of 0 leaves the
		/// list empty.
		/// </summary>
		private static AudioModelSet Sounds(int count) {
			AudioModelSet set = ScriptableObject.CreateInstance<AudioModelSet>();
			for (int i = 1; i <= count; i++) {
				set.audioItems.Add(new AudioModel { audio_url = "/audio/sound-" + i + ".mp3", clip = Resources.Load<AudioClip>("sound_" + i) });
			}
			return set;
		}

		private static ButtonWithOptionalIconModelSet Buttons(params string[] labels) {
			ButtonWithOptionalIconModelSet set = ScriptableObject.CreateInstance<ButtonWithOptionalIconModelSet>();
			// Each label's icon is loaded as "icon_" + label, so "Start" takes the sprite
			// "icon_Start".
			foreach (string label in labels) set.buttonItems.Add(new ButtonWithOptionalIconModel(label, Resources.Load<Sprite>("icon_" + label)));
			return set;
		}

		/// <summary>
		/// The mock locale module's URLs and client as the app's own settings give them.
		/// </summary>
		private static void PointAtServer(i18nModuleMock mock) {
			// The mock passed in is the prefab made for the second launch module, so these six
			// values are set on the prefab itself rather than on a live instance.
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
