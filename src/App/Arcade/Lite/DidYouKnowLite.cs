/*
 * Receives a did-you-know payload; the names must match its JSON keys.
 */
using UnityEngine;

namespace Fenremex.App.Arcade.Lite
{
	public class DidYouKnowLite 
	{
		public string id;
		public string did_you_know;
        public string did_you_know_audio_url;
    }
}
