using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;

namespace Fenremex.Core.Network
{
	/// <summary>
	/// Binds the HUD, the auth service, the API services and the download caches. An API service's
	/// name tells how it authenticates and whether its failures reach the HUD even when the caller
	/// handles them ("Safest") or only when the caller has no onError ("Safe"); a cache's name its
	/// size. The unnamed bindings are the same instances as "SafestOAuth2", "ImageCache20" and
	/// "AudioCache20".
	/// </summary>
	[SingletonModule]
	public class NetworkModule : MonoBehaviourV2
	{
		protected override void AfterAwake()
		{
			this.graph.RegisterModule(this);
		}

		[Provides]
		[Singleton]
		public ScreenHUD provideScreenHUD(IScreenHUD_UI ui)
		{
			ScreenHUD screenHUD = new ScreenHUD();
			screenHUD.InitUI(ui);
			return screenHUD;
		}

		[Provides]
		[Singleton]
		public AuthService provideAuthService(ILocaleConfiguration config, Bus bus)
		{
			return new AuthService(config, bus);
		}

		[Provides]
		[Singleton]
		public IAuthService provideIAuthService(AuthService auth)
		{
			return auth;
		}

		[Provides(Name = "SafestOAuth2")]
		[Singleton]
		public IApiService provideSafestOAuth2(ScreenHUD screenHUD, ILocaleConfiguration config, AuthService auth)
		{
			return new ApiService(screenHUD, config, auth, false, true);
		}

		[Provides]
		[Singleton]
		public IApiService provideApiService([Inject("SafestOAuth2")] IApiService apiService)
		{
			return apiService;
		}

		[Provides(Name = "SafeBasicAuth")]
		[Singleton]
		public IApiService provideSafeBasicAuth(ScreenHUD screenHUD, ILocaleConfiguration config)
		{
			return new ApiService(screenHUD, config, null, true, false);
		}

		[Provides(Name = "SafestUnauthenticated")]
		[Singleton]
		public IApiService provideSafestUnauthenticated(ScreenHUD screenHUD, ILocaleConfiguration config)
		{
			return new ApiService(screenHUD, config, null, false, true);
		}

		[Provides(Name = "ImageCache20")]
		[Singleton]
		public IImageDownloader provideImageCache20()
		{
			return new ImageDownloader(20);
		}

		[Provides]
		[Singleton]
		public IImageDownloader provideImageDownloader([Inject("ImageCache20")] IImageDownloader imageDownloader)
		{
			return imageDownloader;
		}

		[Provides(Name = "ImageCache10")]
		[Singleton]
		public IImageDownloader provideImageCache10()
		{
			return new ImageDownloader(10);
		}

		[Provides(Name = "AvatarCache")]
		[Singleton]
		public IImageDownloader provideAvatarCache()
		{
			return new ImageDownloader(50);
		}

		[Provides(Name = "ContentNavigation")]
		[Singleton]
		public IImageDownloader provideContentNavigationImages()
		{
			return new ImageDownloader(100);
		}

		[Provides(Name = "AudioCache20")]
		[Singleton]
		public IAudioDownloader provideAudioCache20()
		{
			return new AudioDownloader(20);
		}

		[Provides]
		[Singleton]
		public IAudioDownloader provideAudioDownloader([Inject("AudioCache20")] IAudioDownloader audioDownloader)
		{
			return audioDownloader;
		}

		[Provides(Name = "ContentNavigation")]
		[Singleton]
		public IAudioDownloader provideContentNavigationAudio()
		{
			return new AudioDownloader(20);
		}

		[Provides(Name = "AudioClip")]
		[Singleton]
		public IAudioDownloader provideAudioClip()
		{
			return new AudioDownloader(20);
		}
	}
}
