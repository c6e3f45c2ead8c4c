/*
 * Loads a child's weekly report and publishes it once its subject icons are ready. GetChildReport
 * stores the parent-home child and requests its href; the week arrows reach the same path through
 * the href command. The flow opens a HUD transaction, GETs the href, builds the model, downloads
 * all icons as one batch, attaches the sprites, flushes the downloader, ends the transaction and
 * publishes model-ready.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using SimpleJson;
using System.Linq;

using Fenremex.App.ParentHome.Models;
using Fenremex.App.ParentHome.Reporting.Models;

namespace Fenremex.App.ParentHome.Reporting.Managers
{
	[Singleton]
	public class ChildReportManager 
	{
		public const string KEY_TRANSACTION = "959l64cdxe73f54161z87da7a4e50959";
		private const string KEY_TRANSACTION_INNER = "555l64cdddsf54161z87da7a4e50555";


		private SmartLogger logger = SmartLogger.GetLogger<ChildReportManager> ();

		private Bus bus;
		private IApiService apiService;
		public IImageDownloader imageDownloader;
		[Inject]
		private ScreenHUD screenHUD;

		public ChildReportModel model{ get; private set; }
		/// <summary>
		/// PrepareModel reads this entry's display name, so it must be set by GetChildReport before
		/// any response arrives.
		/// </summary>
		private ParentHomeChildModel modelParentHome;

		[Inject]
		public ChildReportManager (Bus bus, Babel babel, [Inject ("SafestOAuth2")] IApiService apiService, [Inject("ImageCache20")]  IImageDownloader imageDownloader)
		{

			this.bus = bus;
			this.apiService = apiService;
			this.imageDownloader = imageDownloader;
			// Registering lets the bus deliver the href command from the week arrows to
			// OnChildReportRequest.
			bus.Register (this);
		}

		public ChildReportManager(Bus bus, Fenremex.Core.Network.IImageDownloader imageDownloader)
		{
			this.bus = bus;
			this.imageDownloader = imageDownloader;
		}

		public void GetChildReport (ParentHomeChildModel modelParentHome)
		{
			this.modelParentHome = modelParentHome;
			OnChildReportRequest (modelParentHome.href);
		}

		[Subscribe("cmd://parent-home/child-report/request/href")]
		public void OnChildReportRequest(string hrefReport)
		{
			screenHUD.BeginTransaction(KEY_TRANSACTION_INNER);
			apiService.GET(hrefReport, PrepareModel);	
		}

		public void PrepareModel(JsonObject res)
		{
			model = new ChildReportModel (res, modelParentHome.display_name);

			// One URL per subject in list order; with no subjects the batch is empty.
			var batch = new Batch (model.modelsSubjects.Select (subject=> subject.icon_url).ToArray(),
				OnImagesDownloadCompleted);

			imageDownloader.Download(batch);
		}

		void OnImagesDownloadCompleted()
		{


			for (int i = 0; i < model.modelsSubjects.Count; i++) {

				var image_for_model = imageDownloader.GetImage(model.modelsSubjects[i].icon_url);
				model.modelsSubjects [i].icon_url_sprite = image_for_model;
			}

			imageDownloader.Flush();

			NotifyEverybody();


		}


		void NotifyEverybody()
		{
			// Uses the same inner key that OnChildReportRequest began the transaction with.
			screenHUD.EndTransaction(KEY_TRANSACTION_INNER);

			bus.Publish("model://parent-home/child-report/model-ready", model);
		}

	}
}
