/*
 * Registers itself with the object graph on awake. The graph then creates the concrete UserManager
 * and LoginManager and passes them in, and each is returned as a singleton behind its interface.
 */
using UnityEngine;

using Fenremex.App.User;

using Fenremex.Core.IOC;
using Fenremex.App.Login;

namespace Fenremex.TheApp.Modules {
	[SingletonModule]
	public class UserModule : MonoBehaviourV2 {
		protected override void AfterAwake () {
			this.graph.RegisterModule(this);
		}

		[Provides]
		[Singleton]
		public IUserManager provideUserManager(global::Fenremex.App.User.UserManager manager) {
			return manager;
		}
    
		[Provides]
		[Singleton]
		public ILoginManager provideLoginManager(LoginManager manager) {
			return manager;
		}
	}
}
