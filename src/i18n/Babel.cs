using Fenremex.Core.IOC;
using Fenremex.Core.i18n;

namespace Fenremex.i18n {

	/// <summary>
	/// The same Babel, reachable as i18n.Babel from the Fenremex.App namespaces.
	/// </summary>
	public class Babel : Fenremex.Core.i18n.Babel {

		[Inject]
		public Babel(ITranslationProvider translationProvider, ILocaleManager localeManager)
			: base(translationProvider, localeManager) {
		}
	}
}
