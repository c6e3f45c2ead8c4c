/*
 * Renders one leaderboard tile: place number, name, score text, coin amount, avatar, answer-state
 * icon, colours and a tilt animation. ApplyModel caches the player model and draws everything.
 * SetPoints and SetPlace refresh parts of the tile later, and both reuse that cached model. The
 * local player's id arrives through a bus subscription and is compared with the cached model's id
 * to choose the tile colours and which sound message to publish. SetRotation remembers the last
 * tilt so it can pick a transition clip.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.App.UI;
using Fenremex.Core.ZeroQ;

namespace Fenremex.App.LiveBattle
{
    public class LiveBattlePlayerDisplay : MonoBehaviourV2
    {
        [InjectComponent("Number")]
        private Text place;
        [InjectComponent("Name")]
        private Text playerName;
        [InjectComponent("Xp")]
        private Text xp;
        [InjectComponent("Coins")]
        private CoinAmountText coinsText;

        public Image avatar;
        public Image background;
        public Image stateImage;
        public Image isFirstImage;
        /// <summary>
        /// Icon shown in the state image once the game is over.
        /// </summary>
        public Sprite coin;

        public Sprite wrong;
        public Color spriteWrongColor;

        public Sprite correct;
        public Color spriteCorrectColor;

        /// <summary>
        /// Thinking indicators; during the game at most one of them is shown, chosen by whether the
        /// player is a bot.
        /// </summary>
        public RectTransform thinkingBot, thinkingHuman;
        public Animator animator;

        public Color normalPlayerBackgroundColor;
        public Color normalPlayerFontColor;

        public Color activePlayerBackgroundColor;
        public Color activePlayerFontColor;

        public Color robotPlayerBackgroundColor;
        public Color robotPlayerFontColor;

        /// <summary>
        /// Last tilt applied, starting at 0; SetRotation compares the next tilt against it to pick
        /// a clip.
        /// </summary>
        private int currentRotation;
        /// <summary>
        /// Filled by OnCurrentPlayerId and compared with model.id by isCurrentPlayer.
        /// </summary>
        private string currentPlayerId;	
        public bool isCurrentPlayer
        {
            get
            {
                // Reads the cached model, so it needs ApplyModel to have run first.
                return model.id == currentPlayerId;
            }
        }

        public Transform coinDetailContainer, xpDetailContainer;
        /// <summary>
        /// Numbers last written to the tile; LiveBattlePlayer reads them as the starting point of
        /// its count-up.
        /// </summary>
        public int coins, points;
        //Data:
        public PlayerModel model;

        [ZeroQ.Subscribe("model://live-battle/current-player-id")]
        public void OnCurrentPlayerId(string currentPlayerId)
        {
            this.currentPlayerId = currentPlayerId;
        }

 
        public void ApplyModel(PlayerModel model, int place, bool isGameStillOn)
        { 
            //Cache it
            this.model = model;
            coins = model.coins;
            points = model.points;

            // During the game the score text shows points; after the game it shows coins.
            if (isGameStillOn)
            {
                xp.text = model.points.ToString();
            }
            else
            {
                xp.text = model.coins.ToString();
            }

            SetStateSprite(model.state, isGameStillOn);

            playerName.text = model.display_name;
            // Places are zero-based in the code and one-based on screen, so place 0 shows "1".
            this.place.text = (place + 1).ToString();

            // Without a loaded sprite the tile keeps whatever avatar it showed before.
            if (model.avatar_url_sprite != null)
            {
                this.avatar.sprite = model.avatar_url_sprite;
            }

            // Colours are applied in rising priority: normal first, then bot, and the current
            // player's colours override both.
            SetTileColors(normalPlayerBackgroundColor, normalPlayerFontColor);
            if(model.is_bot == true)
            {
                SetTileColors(robotPlayerBackgroundColor, robotPlayerFontColor);
            }

            if (isCurrentPlayer)
            {
                SetTileColors(activePlayerBackgroundColor, activePlayerFontColor);

                // The fastest-answer sound plays only on the local player's tile, and only when
                // that player was first.
                if (model.is_first)
                {
                    bus.Publish("cmd://audio-sfx/play", "sfx://live-battle/leaderboard/tile/player/answer/fastest");
                }
            }
            else
            {
                // Other players' tiles publish their state; the room screen turns only correct and
                // wrong answers into sounds.
                bus.Publish("cmd://live-battle/room/ui/player/other/answered", model.state);
            }

            SetIsFirst(model.is_first);

        }

        void SetIsFirst(bool isFirst)
        {
            isFirstImage.enabled = isFirst;
        }

        public void SetPlace(int place)
        {
            this.place.text = (place + 1).ToString();
        }

        /// <summary>
        /// After the game the coin icon is always shown, in white, and both thinking icons are
        /// hidden. During the game everything is hidden first and the state shows at most one
        /// thing: "hidden" and unknown states show nothing, and "thinking" picks the bot or human
        /// icon from the cached model.
        /// </summary>
        void SetStateSprite( string state, bool isGameStillOn)
        {
            if(!isGameStillOn)
            {
                stateImage.gameObject.SetActive(true);
                thinkingBot.gameObject.SetActive(false);
                thinkingHuman.gameObject.SetActive(false);
                stateImage.sprite = coin;
                stateImage.color = Color.white;
            }
            else
            {
                stateImage.gameObject.SetActive(false);
                thinkingBot.gameObject.SetActive(false);
                thinkingHuman.gameObject.SetActive(false);

                switch (state)
                {
                    case "hidden": break;
                    case "answered_correct":
                        stateImage.gameObject.SetActive(true);
                        stateImage.sprite = correct;
                        stateImage.color = spriteCorrectColor;
                        break;
                    case "answered_wrong":
                        stateImage.gameObject.SetActive(true);
                        stateImage.sprite = wrong;
                        stateImage.color = spriteWrongColor;
                        break;
                    case "thinking":
                        if(model.is_bot)
                        { 
                            thinkingBot.gameObject.SetActive(true);
                        }
                        else
                        {
                            thinkingHuman.gameObject.SetActive(true);
                        }
                        break;
                    default: break;
                }
            }         
        }

        /// <summary>
        /// The new numbers are written, but the state icon and first-answer marker come from the
        /// cached model, not from new data.
        /// </summary>
        public void SetPoints(int newCoins, int newPoints, bool isGameStillOn)
        {
            coins = newCoins;
            points = newPoints;

            // The score text always gets points here, whichever value ApplyModel chose for it.
            xp.text = newPoints.ToString();
            coinsText.SetCoinText(newCoins);

            SetStateSprite(model.state, isGameStillOn);
            SetIsFirst(model.is_first);
        }

        /// <summary>
        /// Clips exist only for changes among -3, 0 and 3. For example, 3 to 0 plays "3To0". An
        /// unchanged or other value plays nothing, but the new value is still stored.
        /// </summary>
        public void SetRotation(int nextRotation)
        {
            if (currentRotation == 3 && nextRotation == 0)
            {
                animator.Play("3To0");
            }
            if (currentRotation == 3 && nextRotation == -3)
            {
                animator.Play("3ToMinus3");
            }
            if (currentRotation == -3 && nextRotation == 0)
            {
                animator.Play("Minus3To0");
            }
            if (currentRotation == -3 && nextRotation == 3)
            {
                animator.Play("Minus3To3");
            }
            if (currentRotation == 0 && nextRotation == 3)
            {
                animator.Play("0To3");
            }
            if (currentRotation == 0 && nextRotation == -3)
            {
                animator.Play("0ToMinus3");
            }

            currentRotation = nextRotation;
        }

        /// <summary>
        /// The text colour goes to the score, name and place texts; the coin amount text keeps its
        /// own colour.
        /// </summary>
        private void SetTileColors(Color backgroundColor, Color textColor)
        {
            xp.color = textColor;
            playerName.color = textColor;
            place.color = textColor;
            background.color = backgroundColor;
        }
    }
}
