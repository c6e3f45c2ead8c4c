/*
 * Registers itself with the injection graph on awake and provides the three purchase managers as
 * singletons, each provider returning the injected concrete instance under its interface.
 */
using UnityEngine;
using Fenremex.Core.IOC;

namespace Fenremex.App.IAP
{
    [SingletonModule]
    public class IAPModule:MonoBehaviourV2
    {
        protected override void AfterAwake()
        {
            // Registration is what lets the graph resolve the interfaces through the [Provides]
            // methods below.
            graph.RegisterModule(this);
        }

        [Provides]
        [Fenremex.Core.IOC.Singleton]
        public ISignupAccountManager provideSignupAccountManager(SignupAccountManager manager)
        {
            return manager;
        }

        [Provides]
        [Fenremex.Core.IOC.Singleton]
        public IChildAccountManager provideChildAccountManager(ChildAccountManager manager)
        {
            return manager;
        }

        [Provides]
        [Fenremex.Core.IOC.Singleton]
        public IExternalShopManager provideExternalShopManager(ExternalShopManager manager)
        {
            return manager;
        }

    }
}
