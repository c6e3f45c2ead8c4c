/*
 * Test scene behaviour that lists the UserLite rows stored for country nl in a text field and
 * toggles one test row with a button. The button's own label holds the state. With the label add,
 * it inserts a row with user_id 20 and flips the label to remove; any other label deletes that row
 * if found and flips back. Each change redraws through UpdateUI, which queries the table again.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

using Fenremex.App.User;
using Fenremex.Core.Io;
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;

namespace Fenremex.TDD.UX
{
	public class ux_SQLiteExample : MonoBehaviourV2
	{
		[Inject]
		UserLiteManager userLiteManager;

        public Text savedEntriesText;
        public Button addRemoveButton;

		string users = string.Empty;

		// Use this for initialization
		void Start ()
		{
			addRemoveButton.onClick.AddListener (OnAddRemoveClicked);

			UpdateUI ();
		}

		void UpdateUsers()
		{
			// Retrieve userlite data.
			// 1 - countryCode is 'nl'
			List<UserLite> table = userLiteManager.QueryByCounty("nl").ToList();

			string message = "SavedUsers: Entries " + table.Count() + "\n";

			// An empty table is filled with generated rows, and PopulateWithRandomUsers then
			// redraws, which queries again.
			if (table.Count () == 0) {
				message += "UserLite table empty!";
				PopulateWithRandomUsers ();
			} else {
				
				for (int i = 0; i < table.Count(); i++) {
					message += table[i].ToString();
					message += "\n\n";
				}
				users = message;
			}

		}

		void PopulateWithRandomUsers()
		{
			// Integer Range excludes the upper bound, so this adds 1 to 4 rows.
			int UserCount = UnityEngine.Random.Range (1, 5);
			logger.Debug ("Populating table with {0} random users", UserCount);

			for (int i = 0; i < UserCount; i++) {
				userLiteManager.Add (new UserLite () {
					user_id = i.ToString(),
					country_id = "nl",
					user_type = "student",
					parent_user_id = "1",
					is_guest_account = 0,
					avatar_url = string.Empty,
					display_name = "Test Account",
					grade = "grade 1",
					refresh_token = string.Empty,
					access_token = string.Empty,
					expires_at = DateTime.Now.AddSeconds(1000).ToString(),	
					last_updated = DateTime.Now.ToString()
				});
			}
			UpdateUI ();
		}

		void UpdateUI()
		{
			UpdateUsers ();
			logger.Debug ("" + users);

			savedEntriesText.text = users;
		}

		void OnAddRemoveClicked()
		{

			Text buttonText = addRemoveButton.GetComponentInChildren<Text> ();
			string command = buttonText.text;

			switch (command) {

			case "add":

				// The expiry is set through expires_at_datetime, which also writes the expires_at
				// string that gets stored.
				UserLite newUser = new UserLite () {
					user_id = "20",
					country_id = "nl",
					user_type = "student",
					parent_user_id = "1",
					is_guest_account = 0,
					avatar_url = string.Empty,
					display_name = "Test Account",
					grade = "grade 1",
					refresh_token = string.Empty,
					access_token = string.Empty,
					expires_at_datetime = DateTime.Now.AddSeconds(1000),	
					last_updated = DateTime.Now.ToString()
				};
			
				logger.Debug ("---------- Inserting user: {0}", newUser);
				userLiteManager.Add (newUser);
				buttonText.text = "remove";
				UpdateUI ();
				break;

			default:
				
				// Looks the test row up by user id and country; the label still flips to add even
				// when no row is found.
				UserLite user = userLiteManager.QueryByID ("20", "nl");
				if (user != null) {
					logger.Debug ("---------- Deleting user: {0}", user);
					userLiteManager.QueryByID ("20", "nl");
					userLiteManager.Delete (user);
				} else {
					logger.Debug ("---------- No user to delete!");
				}
				buttonText.text = "add";
				UpdateUI ();
				break;
			}
		}
	}
}
