/*
 * Fetches the splash battle opponents list and routes battle commands. GetOpponents blocks
 * overlapping requests with inProgress and wraps the GET in a HUD transaction. It turns each
 * opponent JSON object into a BattleItemModel through the modelizer, attaches its avatar sprite
 * and publishes the shared OpponentsScreenModel. A tile click uses the listed item if the last
 * activity was within ten seconds; otherwise the list is fetched again and the popup opens when
 * the fresh list arrives. Challenge, accept and completion commands store the battle in
 * SplashBattleState and move the flow on. Ending a completed battle posts its acknowledge action
 * before closing.
 */
using System;

using UnityEngine;

using Fenremex.Core;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;

using Fenremex.Core.Logging;

using Fenremex.App.Login;
using Fenremex.App.User;
using Fenremex.Core.Modelize;
using SimpleJson;


namespace Fenremex.App.SplashBattle
{
	[Singleton]
	public class OpponentsManager : BaseAPIManager
	{
		SmartLogger logger = SmartLogger.GetLogger<OpponentsManager>();

		
		/// <summary>
		/// Seconds of inactivity after which a tile click refreshes the list before opening the
		/// battle popup.
		/// </summary>
		private const int REFRESH_INTERVAL_IN_SECONDS = 10;

		private Bus bus;

		private IModelizer modelizer = null;
		private SplashBattleState battleState;
		/// <summary>
		/// Time of the last user change or tile click, compared against
		/// REFRESH_INTERVAL_IN_SECONDS.
		/// </summary>
		private DateTime lastActivity;

		/// <summary>
		/// Tile clicked when a refresh was needed. It is published once the refreshed list arrives,
		/// then cleared.
		/// </summary>
		private BattleItemModel refreshingBattleItem;

		/// <summary>
		/// Battle from the completed command, kept until the acknowledge POST succeeds.
		/// </summary>
		private BattleItemModel completedChallengeBim;

		public OpponentsScreenModel model { get; private set; }

		[Inject]
		public OpponentsManager(Bus bus, Babel babel, IUserManager userManager, ILoginManager loginManager, [Inject("SafestOAuth2")] IApiService apiService, [Inject("ImageCache20")]IImageDownloader imageDownloader, [Inject]IModelizer modelizer, SplashBattleState battleState, ScreenHUD screenHUD) : base(screenHUD, apiService, imageDownloader)
		{
			this.imageDownloader = imageDownloader;
			this.bus = bus;
			this.apiService = apiService;
			this.battleState = battleState;
			this.modelizer = modelizer;
			this.screenHUD = screenHUD;
			// A single model instance lives as long as the manager and is refilled by each fetch.
			model = new OpponentsScreenModel(babel);
			bus.Register(this);
		}


		/// <summary>
		/// Sets the home player, flushes the modelizer's BattleItemModel cache, restarts the
		/// activity clock and then fetches.
		/// </summary>
		[ZeroQ.Subscribe("model://current/user/changed")]
		public void WhenCurrentUserChanged(BaseUser user)
		{
			this.battleState.SetHomePlayer(user);
			this.modelizer.FlushCache<BattleItemModel>();
			this.lastActivity = DateTime.Now;
			GetOpponents();
		}

		/// <summary>
		/// Stops requests from overlapping. It is reset on success, or when the user stops a failed
		/// request.
		/// </summary>
		bool inProgress;
		public void GetOpponents()
		{
			if (inProgress)
				return;
			inProgress = true;
			// The abort callback is the only place outside onSuccess that clears the flag.
			this.screenHUD.BeginTransaction("a6825126cb07520e13a2c2e2c0b3e659").OnAbort(() => this.inProgress = false);
			GET(new GETRequest(){
				transactionID = "GetOpponents_Transaction",
					
					href = "/v1/game/splash-battle/opponents",
					assetInfos = new AssetInfo[] {
						new AssetInfo(){list_key="opponents",image_url_keys =new string[]{"avatar_url"}, has_actions=true}
					},
					
					onSuccess = (res) => {
						// Clear also resets selected_avatar_id and avatars, not only battleItems.
						model.Clear();		
						var list = (JsonArray)res["opponents"];
						for (int i=0;i<list.Count;i++)
						{
							// Each entry of the opponents array is cast to a JSON object; the cast
							// throws for any other value.
							var bim = (JsonObject)list[i];
							var battleItem = modelizer.Modelize<BattleItemModel>(bim);
							battleItem.avatar_url_sprite = imageDownloader.GetImage(battleItem.avatar_url);
							model.battleItems.Add(battleItem);
						}
						bus.Publish("model://opponents-list/updated", model);

						screenHUD.EndTransaction("a6825126cb07520e13a2c2e2c0b3e659");
						// Publishes the item saved by OnBattleTileClicked, opens the popup, then
						// clears the saved item.
						if (this.refreshingBattleItem != null)
						{
							this.bus.Publish("model://current/battle-item",refreshingBattleItem);
							this.bus.Publish("cmd://opponents-list/battle-popup-show");
							this.refreshingBattleItem = null;
						}
						this.inProgress = false;
					}
					
			});
			
			
		}

		[ZeroQ.Subscribe("cmd://opponents-list/battle-tile-clicked")]
		public void OnBattleTileClicked(BattleItemModel battleItem)
		{
			// Example: if the last activity was 12 seconds ago, 12 exceeds 10, so the item is
			// stored and the list fetched again; at 5 seconds the item is published at once. If a
			// fetch is already running, GetOpponents returns early and the stored item waits for
			// that fetch to succeed.
			if ((DateTime.Now - this.lastActivity).TotalSeconds > OpponentsManager.REFRESH_INTERVAL_IN_SECONDS)
			{
				logger.Debug("refreshingBattleItem...");
				this.refreshingBattleItem = battleItem;
				GetOpponents();
			} 
			else
			{
				this.bus.Publish("model://current/battle-item", battleItem);
				this.bus.Publish("cmd://opponents-list/battle-popup-show");
			}
			// Updated on both paths, so repeated clicks within ten seconds skip the refresh.
			this.lastActivity = DateTime.Now;
		}


		[ZeroQ.Subscribe("cmd://splash-battle/challenge")]
		public void ChallengeOpponent(BattleItemModel bim)
		{
			
			// Challenge and accept both store the battle and then publish the start command.
			this.battleState.SetBattle(bim);
			bus.Publish("cmd://splash-battle/start");
		}
		
		[ZeroQ.Subscribe("cmd://splash-battle/challenge-accepted")]
		public void AcceptChallenge(BattleItemModel bim)
		{
			
			this.battleState.SetBattle (bim);
			bus.Publish("cmd://splash-battle/start");
		}

		[ZeroQ.Subscribe("cmd://splash-battle/completed")]
		public void CompletedChallenge(BattleItemModel bim)
		{
			// Kept so the end-mission click can acknowledge this battle.
			this.completedChallengeBim = bim;
			
			this.battleState.SetBattle(completedChallengeBim);
			bus.Publish("cmd://splash-battle/result");
		}

		[ZeroQ.Subscribe("cmd://splash-battle/EndMissionButton/Click")]
		public void OnEndMissionBattleClick()
		{
			// With no completed battle, the click closes navigation without any request.
			if (this.completedChallengeBim == null)
			{
				this.bus.Publish ("cmd://navigation/close");
				return;
			}
			logger.Debug("Result seen");
			// completedChallengeBim is cleared only on success, so after a failed POST the next
			// click posts again.
			POST(new POSTRequest () {
				transactionID = "AcknowledgeResult_Transaction",
					action =  this.completedChallengeBim.actions.acknowledge_result,
					assetInfos = new AssetInfo[]{
					new AssetInfo(){ list_key = "opponent", has_actions = true}
				},
					onSuccess = (res) => {
					
					this.completedChallengeBim = null;
					this.bus.Publish ("cmd://navigation/close");
					
				}
				
			});
		
		}
	}

}
