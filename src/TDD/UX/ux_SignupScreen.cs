/*
 * Test harness that calls GetShopProducts on the shop manager each time it is enabled.
 */
namespace Fenremex.TDD.UX
{
    using Fenremex.App.IAP;
    using Fenremex.Core.IOC;

    public class ux_SignupScreen : MonoBehaviourV2
    {
        [Inject]
        private IExternalShopManager externalShopManager;

        protected override void OnEnable()
        {
            externalShopManager.GetShopProducts();
        }
    }
}
