/*
 * Wires a Dropdown's caption and item text to Text components found under two inspector-set
 * parents, and on each click has every DropDownItemLabel below it refresh its label. Options are
 * passed to the Dropdown as given.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using Fenremex.Core;
using Fenremex.Core.IOC;

namespace Fenremex.App.UI
{
    public class DropDownData : MonoBehaviourV2, IPointerClickHandler
    {
        private Dropdown dropDown;
        public Transform captionTextParent;
        public Transform itemTextParent;

        protected override void AfterAwake()
        {
            dropDown = GetComponent<Dropdown>();
            // Uses the first Text found under each parent, including the parent itself.
            dropDown.captionText = captionTextParent.GetComponentInChildren<Text>();
            dropDown.itemText = itemTextParent.GetComponentInChildren<Text>();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // The search runs on every click, so items created since the last click are included.
            DropDownItemLabel[] items = GetComponentsInChildren<DropDownItemLabel>();
            foreach (DropDownItemLabel item in items)
            {
                item.Set();
            }
        }

		public void SetOptions(List<Dropdown.OptionData> option_data){
			// AddOptions appends, so repeated calls add to the existing options.
			dropDown.AddOptions(option_data);
		}
    }
}
