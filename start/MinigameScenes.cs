/*
 * Registers and builds the catapult and lane-runner scenes from placeholders when the games bridge
 * loads them by name. Register points both bridge loaders at the scene names, registers a builder
 * for each name and names five layers. BuildCatapult wires a screen prefab with a player, three
 * target slots and three target displays that share one dent prefab. BuildThreeWayQ gives the run
 * manager a level prefab from RunnerLevel. Both builders keep their scene root inactive until
 * wiring ends. Cans, Boards, Panels and Dent are internal so ComponentScene's tester scenes can
 * build the same displays.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Fenremex.App.Bridges;
using Fenremex.App.Catapult;
using Fenremex.App.ThreeWayQ;

namespace Fenremex.Start {

	/// <summary>
	/// Does the two minigame scenes' part: names the scene each bridge loads, registers what each
	/// scene holds when it loads additively, and names the runner's layers. The scenes' prefabs
	/// are placeholders made from their components, joined as the scenes join them.
	/// </summary>
	public static class MinigameScenes {
		/// <summary>
		/// Each name serves both as the bridge's SceneName and as the key its builder is registered
		/// under, so the two must stay equal.
		/// </summary>
		public const string Catapult = "Catapult";
		public const string ThreeWayQ = "ThreeWayQ";

		/// <summary>
		/// Layer numbers 8 to 12. The track box is put on GroundLayer and each coin on CoinLayer.
		/// </summary>
		public const int BlockLayer = 8, CoinLayer = 9, GroundLayer = 10, EndPointLayer = 11, BoardingTriggerLayer = 12;

		/// <summary>
		/// The runner's track: eight pieces of 20, three lanes wide; its end point stands at 140.
		/// </summary>
		public const string Level = "w.w.w.w.w.w.w.w";
		/// <summary>
		/// Eight pieces of 20 make a track 160 long, so an end point at z 140 stands on the track.
		/// The track box is scaled 20 deep to match one piece.
		/// </summary>
		public const float EndPointZ = 140f;
		/// <summary>
		/// Passed on as the coin spawner's local z and its coin count.
		/// </summary>
		public const float FirstCoinZ = 30f;
		public const int Coins = 5;

		/// <summary>
		/// Called by ComponentScene.Build with the bridge instance that was just instantiated.
		/// </summary>
		public static void Register(GamesManager games) {
			games.catapultBridge.sceneLoader.SceneName = Catapult;
			games.threeWayQBridge.sceneLoader.SceneName = ThreeWayQ;
			SceneManager.RegisterScene(Catapult, BuildCatapult);
			SceneManager.RegisterScene(ThreeWayQ, BuildThreeWayQ);
			LayerMask.NameLayer(BlockLayer, "QRunner_block");
			LayerMask.NameLayer(CoinLayer, "QRunner_coin");
			LayerMask.NameLayer(GroundLayer, "QRunner_ground");
			LayerMask.NameLayer(EndPointLayer, "QRunner_endPoint");
			LayerMask.NameLayer(BoardingTriggerLayer, "QRunner_boardingTrigger");
		}

		// ---- catapult

		private static void BuildCatapult() {
			GameObject scene = new GameObject("CatapultScene");
			// Inactive so the screen and its parent object are fully wired before anything under
			// this root wakes.
			scene.SetActive(false);

			CatapultScreen prefab = Placeholder.Make<CatapultScreen>().GetComponent<CatapultScreen>();
			prefab.PlayerPrefab = Placeholder.Make<CatapultPlayer>();
			prefab.PrefabCatapultTargets = Part("CatapultTargets");
			// Adds three empty slots, Slot0 to Slot2, under the targets part.
			for (int i = 0; i < 3; i++) Part("Slot" + i).transform.SetParent(prefab.PrefabCatapultTargets.transform, false);
			// One dent prefab is shared by all three displays' targets.
			GameObject dent = Dent();
			prefab.CatapultInstances = new[] {
				new CatapultDisplayBinder { Prefab = Cans(dent) },
				new CatapultDisplayBinder { Prefab = Boards(dent) },
				new CatapultDisplayBinder { Prefab = Panels(dent) },
			};

			GameObject gameParent = Child(scene, "GameParent");
			CatapultScreen screen = UnityEngine.Object.Instantiate(prefab, gameParent.transform, false);
			// GameParent is switched off after the screen is placed in it, so the screen stays
			// asleep when the root is activated. It is handed to the always-active parent, which
			// holds both GameParent and the screen.
			gameParent.SetActive(false);

			CatapultParentAlwaysActive parent = Child(scene, "SceneParent").AddComponent<CatapultParentAlwaysActive>();
			parent.GameParent = gameParent;
			parent.catapultScreen = screen;
			scene.SetActive(true);
		}

		internal static GameObject Cans(GameObject dent) {
			GameObject display = Placeholder.Make<CansDisplayTypeController>();
			Aim(display.GetComponent<CansDisplayTypeController>().myCamera);
			// Four cans, Can0 to Can3, are made as children of the display.
			for (int i = 0; i < 4; i++) Target<CanCatapultTarget>(display, "Can" + i, dent);
			return display;
		}

		internal static GameObject Boards(GameObject dent) {
			GameObject display = Placeholder.Make<BoardsDisplayTypeController>();
			BoardsDisplayTypeController boards = display.GetComponent<BoardsDisplayTypeController>();
			Aim(boards.myCamera);
			for (int i = 0; i < 4; i++) {
				BoardCatapultTarget board = Target<BoardCatapultTarget>(display, "Board" + i, dent);
				// Each board gets a Text child and a MeshRenderer, and is also listed in the
				// display's _targets.
				Placeholder.Make<Text>().transform.SetParent(board.transform, false);
				board.gameObject.AddComponent<MeshRenderer>();
				boards._targets.Add(board);
			}
			return display;
		}

		internal static GameObject Panels(GameObject dent) {
			GameObject display = Placeholder.Make<PanelsDisplayTypeController>();
			PanelsDisplayTypeController panels = display.GetComponent<PanelsDisplayTypeController>();
			Aim(panels.myCamera);
			CatapultPanelMoveHolder strip = panels.catapultPanelMoveHolder;
			// The panel strip's end point sits 8 units ahead on z.
			strip.endPoint.localPosition = new Vector3(0f, 0f, 8f);
			// Passing null leaves the panel unparented, because it serves as the strip's prefab
			// for panel targets rather than as a target placed in the display.
			PanelCatapultTarget panel = Target<PanelCatapultTarget>(null, "Panel", dent);
			// The panel has a BoxCollider because Target always adds one.
			panel.GetComponent<BoxCollider>().size = new Vector3(2f, 1.5f, 0.1f);
			panel.imagePanel.AddComponent<MeshRenderer>();
			Placeholder.Make<Text>().transform.SetParent(panel.transform, false);
			strip.panelTargetPrefab = panel.gameObject;
			return display;
		}

		/// <summary>
		/// The display's camera aims and shoots: the player takes both from it.
		/// </summary>
		private static void Aim(Camera camera) {
			camera.gameObject.AddComponent<CatapultWorldCamera>();
			CatapultProjectileShooter shooter = camera.gameObject.AddComponent<CatapultProjectileShooter>();
			GameObject projectile = Placeholder.Make(typeof(Rigidbody), typeof(BoxCollider));
			// Unity accepts only tags defined in the project's tag list, so "Projectile" must
			// exist there.
			projectile.tag = "Projectile";
			shooter.projectilePrefab = projectile;
			shooter.aimSpherePrefab = Placeholder.Make<CatapultAimSphere>();
		}

		private static T Target<T>(GameObject display, string name, GameObject dent) where T : CatapultTarget {
			// Each target has an AudioSource, a Rigidbody and a BoxCollider beside T, takes the
			// given dent prefab, and is parented only when a display is given.
			GameObject go = Placeholder.Make(typeof(T), typeof(AudioSource), typeof(Rigidbody), typeof(BoxCollider));
			go.name = name;
			T target = go.GetComponent<T>();
			target.dentPrefab = dent;
			if (display != null) go.transform.SetParent(display.transform, false);
			return target;
		}

		internal static GameObject Dent() {
			GameObject dent = Placeholder.Make(typeof(CatapultDentManager), typeof(SpriteRenderer));
			// One dent sprite, loaded from "Catapult/dent".
			dent.GetComponent<CatapultDentManager>().Sprites = new[] { Resources.Load<Sprite>("Catapult/dent") };
			return dent;
		}

		// ---- lane chooser runner

		private static void BuildThreeWayQ() {
			GameObject scene = new GameObject("ThreeWayQScene");
			scene.SetActive(false);

			GameObject levelLaunch = Child(scene, "LevelLaunch");
			// LevelLaunch is switched off before the manager is added, so the manager's Awake
			// waits until something activates it. The manager instantiates the level under this
			// same object.
			levelLaunch.SetActive(false);
			ThreeWayQManager manager = levelLaunch.AddComponent<ThreeWayQManager>();
			manager.PrefabInstantiables = RunnerLevel();
			manager.ParentInstantiables = levelLaunch.transform;

			Child(scene, "SceneParent").AddComponent<ThreeWayQParentAlwaysActive>().levelLaunch = levelLaunch;
			scene.SetActive(true);
		}

		/// <summary>
		/// What one run instantiates: sounds, track, coins, player, camera, ray caster and the end
		/// point, which wakes after the player so the player hears it register.
		/// </summary>
		private static GameObject RunnerLevel() {
			// The level's children are added in this order: sounds, generator, coins, player,
			// camera, ray caster and end point, so the end point comes after the player.
			GameObject level = Part("Level");

			ThreeWayQSfxManager sfx = Placeholder.Make<ThreeWayQSfxManager>().GetComponent<ThreeWayQSfxManager>();
			sfx.transform.SetParent(level.transform, false);
			// One AudioSource child per SfxType member, named exactly as the member.
			foreach (string sound in Enum.GetNames(typeof(SfxType))) {
				GameObject source = Placeholder.Make<AudioSource>();
				source.name = sound;
				source.transform.SetParent(sfx.transform, false);
			}

			ThreeWayQLevelGenerator generator = Placeholder.Make<ThreeWayQLevelGenerator>().GetComponent<ThreeWayQLevelGenerator>();
			generator.TrackPrefab = Box("Track", GroundLayer, new Vector3(18f, 1f, 20f));
			generator.LevelEncoding = Level;
			generator.transform.SetParent(level.transform, false);

			CoinsSpawnManager coins = Placeholder.Make<CoinsSpawnManager>().GetComponent<CoinsSpawnManager>();
			coins.NumberOfCoins = Coins;
			coins.CoinHolderPrefab = Coin();
			// SetParent with false keeps the local position set just before, so the coins sit at
			// (0, 1, 30) inside the level. The player and the end point are placed the same way.
			coins.transform.localPosition = new Vector3(0f, 1f, FirstCoinZ);
			coins.transform.SetParent(level.transform, false);

			ThreeWayQPlayerManager player = Placeholder.Make<ThreeWayQPlayerManager>().GetComponent<ThreeWayQPlayerManager>();
			player.transform.localPosition = new Vector3(0f, 1f, 0f);
			player.transform.SetParent(level.transform, false);
			player.sfxManager = sfx;
			player.endScreenManager.SfxObj = sfx.gameObject;
			ThreeWayQCameraController camera = player.cameraController;
			camera.gameObject.AddComponent<Camera>();
			camera.Player = player.gameObject;
			camera.DISPLACEMENT_VECTOR = new Vector3(6f, 5f, -12f);
			// Moved from under the player to the level, so it no longer inherits the player's
			// transform. It follows the player it is given, with a displacement vector of (6, 5,
			// -12).
			camera.transform.SetParent(level.transform, false);

			ThreeWayQPlayerRayCaster rays = Placeholder.Make<ThreeWayQPlayerRayCaster>().GetComponent<ThreeWayQPlayerRayCaster>();
			rays.PlayerObject = player.gameObject;
			rays.Body = player.Fenremex;
			// Starts at the player's local position, (0, 1, 0).
			rays.transform.localPosition = player.transform.localPosition;
			rays.transform.SetParent(level.transform, false);

			GameObject endPoint = Placeholder.Make<ThreeWayQEndPoint>();
			endPoint.transform.localPosition = new Vector3(0f, 1f, EndPointZ);
			endPoint.transform.SetParent(level.transform, false);
			return level;
		}

		private static GameObject Coin() {
			GameObject coin = Placeholder.Make(typeof(ThreeWayQCoinManager), typeof(OverRider), typeof(BoxCollider));
			coin.layer = CoinLayer;
			// The coin holder gets a bare "Model" child. The holder itself carries the coin
			// manager, the OverRider and the collider.
			Part("Model").transform.SetParent(coin.transform, false);
			return coin;
		}

		private static GameObject Box(string name, int layer, Vector3 scale) {
			GameObject box = Placeholder.Make<BoxCollider>();
			box.name = name;
			box.layer = layer;
			box.transform.localScale = scale;
			return box;
		}

		/// <summary>
		/// A bare placeholder with only a Transform, renamed.
		/// </summary>
		private static GameObject Part(string name) {
			GameObject part = Placeholder.Make<Transform>();
			part.name = name;
			return part;
		}

		/// <summary>
		/// A plain new object, not a placeholder, placed under parent with its local transform
		/// kept.
		/// </summary>
		private static GameObject Child(GameObject parent, string name) {
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent.transform, false);
			return child;
		}
	}
}
