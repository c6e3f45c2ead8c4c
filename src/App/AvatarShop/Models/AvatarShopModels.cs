/*
 * Serializable data for the avatar shop: purchase and change confirmations, the collected and
 * to-collect avatar lists with their API actions, and the model for each avatar, whose runtime
 * flags drive the item views.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.App.UI;

namespace Fenremex.App.AvatarShop.Models
{
    [Serializable]
    public class AvatarBuyConfirmationModel
    {
        public bool success;
        public int avatar_preset_id;
        public string total_coins;
        public string formatted_total_coins;
        public string message;
        public string bought_str;
        public string bought_url;
    }

    [Serializable]
    public class AvatarChangeConfirmationModel
    {
        public bool success;
        public string avatar_url;
    }

    [Serializable]
    public class AvatarCollectedModel
    {
        public string type;
        public AvatarItemModel[] avatars;
        public AvatarCollectedActions actions;

        [Inject] public AvatarCollectedModel() { }
    }

    [Serializable]
    public class AvatarCollectedActions
    {
        public ApiAction change;
    }


    [Serializable]
    public class AvatarItemModel
    {
        public Sprite Sprite;
        public ButtonModel ButtonModel;

        public int cost;
        public string formatted_cost;
        public string id;
        public string image_url;
        public string required_level;
        public string status;
        public string type;

        /// <summary>
        /// A new item defaults to showing its price and being clickable; the grids and the buy
        /// dialog override these flags for each use.
        /// </summary>
        public AvatarItemModel()
        {
            HasCoins = true;
            IsClickable = true;
        }

        public bool HasCoins { get; set; }
        public bool IsClickable { get; set; }
        public bool IsLocked
        {
            get
            {
                // This is an exact, case-sensitive match, so a null or any other status counts as
                // unlocked.
                return this.status == "locked";
            }                           
        }
    }

    [Serializable]
    public class AvatarToCollectModel
    {
        public string type;
        public AvatarItemModel[] avatars;
        public AvatarToCollectActions actions;

        [Inject] public AvatarToCollectModel() { }

        /// <summary>
        /// Both accessors copy: the getter builds a new List from the array and the setter builds a
        /// new array. Changes to a fetched list only stick once it is assigned back. A null avatars
        /// array makes the getter throw.
        /// </summary>
        public List<AvatarItemModel> avatarsList
        {
            get { return this.avatars.ToList(); }
            set { avatars = value.ToArray(); }
        }
    }

    [Serializable]
    public class AvatarToCollectActions
    {
        public ApiAction buy;
    }
}
