using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

using Fenremex.Core.IOC;
using Fenremex.TDD;
using Fenremex.TDD.Modules;
using Fenremex.TDD.UX;

namespace Fenremex.Tests {

	/// <summary>
	/// The maker's own harness scenes that set up their own data, each run as its scene would be:
	/// TDDInitializer with the default launch config of mock modules, then the harness object.
	/// </summary>
	public class HarnessSceneTests {

		[Fact]
		public void TheActionButtonSceneLabelsItsButtons() {
			using (new Harness()) {
				GameObject harness = HarnessScene(typeof(ux_ActionButton));
				FrameLoop.Step();
				Assert.Equal("Continue", Label(harness, "actionButton_default"));
				Assert.Equal("Login", Label(harness, "actionButton_primary"));
				Assert.Equal("About Fenremex", Label(harness, "label"));
			}
		}

		[Fact]
		public void TheSQLiteSceneListsItsUsersAndAddsAndRemovesItsTestUser() {
			using (Harness h = new Harness()) {
				GameObject harness = HarnessScene(typeof(ux_SQLiteExample));
				ux_SQLiteExample example = harness.GetComponent<ux_SQLiteExample>();
				Text label = new GameObject("Text").AddComponent<Text>();
				label.transform.SetParent(example.addRemoveButton.transform, false);
				label.text = "add";
				h.RunUntil(() => example.savedEntriesText.text.StartsWith("SavedUsers: Entries "));
				Assert.DoesNotContain("user_id=20,", example.savedEntriesText.text);

				example.addRemoveButton.OnPointerClick(new PointerEventData(EventSystem.current));
				Assert.Contains("user_id=20,", example.savedEntriesText.text);
				Assert.Equal("remove", label.text);

				example.addRemoveButton.OnPointerClick(new PointerEventData(EventSystem.current));
				Assert.DoesNotContain("user_id=20,", example.savedEntriesText.text);
				Assert.Equal("add", label.text);
			}
		}

		static GameObject HarnessScene(Type harness) {
			ModuleModelSet launchConfig = ScriptableObject.CreateInstance<ModuleModelSet>();
			launchConfig.dataSet = new List<ModuleModel>();
			foreach (Type module in new[] { typeof(i18nModuleMock), typeof(UserModuleMock) }) {
				launchConfig.dataSet.Add(new ModuleModel { name = module.Name, enabled = true, prefab = Placeholder.Make(module) });
			}
			Resources.Register("LaunchConfig/TDD_Default_LaunchConfig", launchConfig);

			GameObject scene = new GameObject("Scene");
			scene.SetActive(false);
			GameObject initializerObject = new GameObject("TDDInitializer");
			initializerObject.transform.SetParent(scene.transform, false);
			initializerObject.AddComponent<RectTransform>();
			TDDInitializer initializer = initializerObject.AddComponent<TDDInitializer>();
			initializer.mainCamera = new GameObject("MainCamera").AddComponent<Camera>();
			initializer.mainCanvas = new GameObject("MainCanvas").AddComponent<Canvas>();
			GameObject harnessObject = UnityEngine.Object.Instantiate(Placeholder.Make(harness), scene.transform, false);
			scene.SetActive(true);
			return harnessObject;
		}

		static string Label(GameObject harness, string button) {
			return harness.transform.Find(button + "/text").GetComponent<Text>().text;
		}
	}
}
