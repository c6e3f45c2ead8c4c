/*
 * Loads the parent home data once a ParentUser becomes the current user. PrepareModel sends a GET
 * through the base API manager, with asset info for each child's avatar_url. PrepareModelMe
 * deserializes the reply into ParentHomeModel, attaches each child's avatar sprite from the image
 * downloader and publishes the model as ready. A non-parent user stops the chain before any
 * request is sent.
 */
using Fenremex.Core;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;
using Fenremex.App.User;
using Fenremex.Core.Logging;
using Fenremex.App.ParentHome.Models;
using SimpleJson;

namespace Fenremex.App.ParentHome
{
	[Singleton]
	public class ParentHomeManager : BaseAPIManager
	{
		private Bus bus;
		public ParentHomeModel model;
		private ParentUser parentUser;
		
		/// <summary>
		/// Registers with the bus so the current-user subscription fires. The api service and image
		/// downloader go to the base class.
		/// </summary>
		[Inject]
		public ParentHomeManager(Bus bus, [Inject("SafestOAuth2")] IApiService apiService, [Inject("ImageCache20")]IImageDownloader imageDownloader, ScreenHUD screenHUD) : base(screenHUD, apiService, imageDownloader)
		{
			this.bus = bus;
			bus.Register(this);			
		}
		
		
		[ZeroQ.Subscribe("model://current/user/changed")]
		public void WhenCurrentUserChanged(BaseUser user)
		{
			this.parentUser = user as ParentUser;
			if (parentUser == null)
			{
				return;
			}
			PrepareModel();
		}
		
		
		private void PrepareModel()
		{
			var request = new GETRequest()
			{
				transactionID = "888e64cd2e73f64461287da7a4e50888",
				href = "/v2/unitab",
				assetInfos = new AssetInfo[]{ new AssetInfo(){ list_key = "children", image_url_keys = new string[] { "avatar_url" } } },			
				onSuccess = PrepareModelMe
			};
			GET(request);	
		}
		
		
		/// <summary>
		/// Replaces model on every reply. Example: two children mean two GetImage lookups before
		/// the ready message is published.
		/// </summary>
		private void PrepareModelMe(JsonObject res)
		{
			this.model = SimpleJSON.DeserializeObject<ParentHomeModel>(res);
			for (int i=0;i<this.model.children.Length;i++)
			{
				var avatarSprite = imageDownloader.GetImage(this.model.children[i].avatar_url);
				this.model.children[i].avatar_url_sprite = avatarSprite;
			}
			NotifyEverybodyOnReady();
		}
		
		private void NotifyEverybodyOnReady()
		{
			bus.Publish ("model://parent-home/ready", model);
		}		
		
	}
	
}
