/*
 * Fills one entry of the room list: image, player count, progress text, coin amount and a join
 * button. When pressed, the button sends the start command with the room as its source. The
 * progress text is written only when the progress manager returns something, so awake clears it
 * first. Availability decides whether the button is enabled and whether it reads "Join" or "Full".
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.App.UI;
using Fenremex.Core.i18n;

namespace Fenremex.App.LiveBattle
{
    public class LiveBattleRoomItem : MonoBehaviourV2
    {
        [Inject]
        Babel babel;
        [Inject]
        ProgressManager progressManager;
        
        [InjectComponent("NumberOfPlayers")]
        private Text numberOfPlayers;
        [InjectComponent("CoinsNumber")]
        private Text coinsNumber;
        [InjectComponent("QuestionsToGo")]
        private Text questionsToGo;

        /// <summary>
        /// The action part and the generic button part are found on the same "JoinButton" child,
        /// and ApplyModel switches both together.
        /// </summary>
        [InjectComponent("JoinButton")]
        private ActionButton joinButton;
        [InjectComponent("JoinButton")]
        private GenericButton joinButtonGenericPart;
        
		public Image roomImage;

        //Data
        private RoomItemModel room;

        protected override void AfterAwake()
        {
            // Cleared here because ApplyModel leaves this text unchanged when there is no progress
            // text.
            questionsToGo.text = string.Empty;
        }

        public void ApplyModel(RoomItemModel room)
        {
            this.room = room;

            // Without a loaded sprite the previous room image stays.
            if (room.image_url_sprite != null)
            {
                roomImage.sprite = room.image_url_sprite;
            }

            numberOfPlayers.text = babel.GetText("{0} Players", room.players_count);

            var progressText = progressManager.ProgressTextJoinScreen(room);
            if(!string.IsNullOrEmpty(progressText))
                questionsToGo.text =  progressText;
            coinsNumber.text = room.coins.ToString();

            string joinButtonLabelText;
            // A full room gets a non-interactable, disabled button labelled "Full"; otherwise both
            // parts are re-enabled, since the item may have been disabled by an earlier call.
            if(!room.may_join)
            {

                this.joinButtonGenericPart.interactable = false;
                this.joinButton.enabled = false;
                joinButtonLabelText = babel.GetText("Full");
            }
            else
            {
                this.joinButtonGenericPart.interactable = true;
                this.joinButton.enabled = true;
                joinButtonLabelText =  babel.GetText("Join");
            }
            // The button model is built in both branches, so a full room's button still carries
            // the start command and room, only disabled.
            this.joinButton.ApplyModel(new ButtonModel
			{
				text = joinButtonLabelText,
                command = "cmd://live-battle/start",
                source = this.room,
                audioFX_clipName = "sfx://live-battle/room/join"
			});
        }
    }
}
