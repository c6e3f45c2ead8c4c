/*
 * Node of the content tree, holding display data (title, link, image, audio, skin) plus a cached
 * sprite and clip. Children are appended through Add, which also sets the child's parent and moves
 * its internalState from Orphan through Parented to ParentAccepted. UpdateModel refreshes a node
 * in place from a freshly parsed copy.
 */
using System.Collections.Generic;
using System;
using Fenremex.Core.Modelize;
using SimpleJson;
using Fenremex.Core.JuicyLib;
using Fenremex.App.UI;
using UnityEngine;

namespace Fenremex.App.Mission
{	
	public class TreeNode
	{
		public string title;
		public string href;
		public string href_type;
		public string image_url;
		public Sprite image_url_sprite;
		public string audio_url;
		public AudioClip audio_url_clip;
		public string skin_code;
		public string type;

		internal SkinModel _skin;

		[System.NonSerialized]
		private TreeNode _parent;

		///////////////////////////////////////
		/////
		/// support node NULL
		///
		///

		public TreeNode(){
			this.internalState = InternalState.Orphan;
		}

        /// <summary>
        /// Shared placeholder instance used where no real node has been applied yet.
        /// </summary>
        public static TreeNode Null = new TreeNode();


        /// <summary>
        /// True whenever no sprite is cached, even with an empty image_url; the audio check also
        /// requires a non-empty URL.
        /// </summary>
        public bool needImageDownload{ get { return image_url_sprite == null; } }
        public bool needAudioDownload { get { return audio_url_clip == null && !string.IsNullOrEmpty(audio_url); } }

        public SkinModel skin
        {
             get { return _skin; }
             set { _skin = value; }
        }



        public enum InternalState
		{
			Orphan,
			Parented,
			ParentAccepted
		}

		public InternalState internalState 
		{ 
			get; 
			private set; 
		}

		public TreeNode parent 
		{
			get { return _parent; }
			set
			{
                _parent = value;
                this.internalState = InternalState.Parented;
          	}
		}

		/// <summary>
		/// Null until the first Add; Clear leaves the list allocated but empty.
		/// </summary>
		public List<TreeNode> children
		{
			get;
			private set;
		}

		public void Clear()
		{
			if(children != null) {
				children.Clear ();
			}
		}
			
		public void Add(TreeNode child, bool parentIt = true)
		{
			if(children == null) {
				children = new List<TreeNode>();
			}
			children.Add(child);
			if(parentIt){
				child.parent = this;
				child.internalState = InternalState.ParentAccepted;
			}
		}

		public virtual void UpdateModel(TreeNode source)
		{
            href_type = source.href_type;
            type = source.type;
            title = source.title;
            // The cached sprite and clip are dropped only when their URL changes, so unchanged
            // media need no reload. The skin is always cleared and must be resolved again from
            // skin_code. Parent and children are not copied.
            if (this.image_url != source.image_url)
            {
                //if the image url has changed, dump the image content 
                this.image_url = source.image_url;
                image_url_sprite = null;
            }
            if (this.audio_url != source.audio_url)
            {
                this.audio_url = source.audio_url;
                this.audio_url_clip = null;
            }
            skin_code = source.skin_code;
            _skin = null;
		}
	}
}
