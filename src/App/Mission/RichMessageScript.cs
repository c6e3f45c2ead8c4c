/*
 * Sets the coin label of one bonus message; RichMessageData keeps only its value argument, and msg
 * is not stored.
 */
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.Mission
{
	public class RichMessageScript : MonoBehaviourV2
	{
		[InjectComponent("coinText")]
		private Text					coinText;

		public class RichMessageData
		{
			public string Value;

			public RichMessageData( string msg, string val)
			{
				this.Value = val;
			}
		}
		public void SetData(string value)
		{
			coinText.text = value;
		}
	}
}
