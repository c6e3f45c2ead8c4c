/*
 * Test scene behaviour whose only effect is having MigrateLegacyUsers injected; that type runs the
 * migration when it is constructed.
 */
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

using Fenremex.App.User;
using Fenremex.Core.Io;
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;

namespace Fenremex.TDD.UX
{
	public class ux_MigrationExample : MonoBehaviourV2 {

		[Inject]
		MigrateLegacyUsers migrateLegacy;

		// Use this for initialization
		void Start () {
		}
	}
}
