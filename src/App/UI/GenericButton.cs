using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace Fenremex.App.UI
{

    /// <summary>
    /// This class extends the behaviour of the Unity default Button UI class.
    /// Basically, this is just a button with the following extra features:
    ///    - It uses events for TouchDown (OnPointerDown), TouchUp(OnPointerUp) and TouchClick (OnPointerClick).
    ///    In this way, you can wire more code to a control "GenericButton" in the UI prefab.
    ///    - The button can trigger animations, which is usually leveraged to create juicy effects.
    /// </summary>
    [System.Serializable]
    [DisallowMultipleComponent]
    public class GenericButton : UnityEngine.UI.Button, IPointerUpHandler, IPointerDownHandler, IPointerClickHandler {

        /// <summary>
        /// Animators wired directly; Awake merges them into animator_collection.
        /// </summary>
        public Animator[] _animators;
        public Transform[] _animator_parents;

        /// <summary>
        /// All animators driven by the pointer handlers, filled once in Awake.
        /// </summary>
        private List<Animator> animator_collection = new List<Animator>();

        /// <summary>
        /// When set, the pointer handlers skip both the base button behaviour and the custom callbacks.
        /// </summary>
        public bool IsControlledClickMode { get; set; }

        public event Action TouchDown;
        public event Action TouchUp;
        public event Action TouchClick;

        /// <summary>
        /// The explicit interface handlers run the base Button handling first, then the custom
        /// callback that drives animators and events.
        /// </summary>
        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            //call the base implementation
            if (this.IsControlledClickMode)
                return;

            base.OnPointerDown(eventData);
            this.OnPointerDownCustom(true);
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            //call the base implementation
            if (this.IsControlledClickMode)
                return;

            base.OnPointerClick(eventData);
            this.OnPointerClickCustom(true);
        }

        void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
        {
            //call the base implementation
            if (this.IsControlledClickMode)
                return;

            base.OnPointerUp(eventData);
            this.OnPointerUpCustom(true);
        }

        /// <summary>
        /// Collects the animators wired directly and the animators of the first child of each wired parent.
        /// </summary>
        protected new void Awake(){

            bool has_animator_parents = (_animator_parents != null);
            // Only the first child of each parent is checked; a parent with no children is
            // skipped.
            for (int i = 0; has_animator_parents && i < _animator_parents.Length; i++){
                //check if we our parent children have the required elements...
                if (_animator_parents[i].childCount > 0)
                {
                    // GetComponent returns null when that child has no Animator, so a null can
                    // enter the collection.
                    Animator ani = _animator_parents[i].GetChild(0).GetComponent<Animator>();
                    animator_collection.Add(ani);     
                }
            }

            bool has_animators = (_animators != null);
            for (int i = 0; has_animators && i < _animators.Length; i++)
            {
                    animator_collection.Add(_animators[i]);
            }
        }

        //custom callback invoked manually from Unity EventSystem callback
        public void OnPointerDownCustom(bool isWithTouchDownCheck = true)
        {
            // A non-interactable button plays no animation and raises no event.
            if(!this.interactable)
                return;
        
            for (int i = 0; i < animator_collection.Count; i++)
            {
                Animator ani = animator_collection[i];
                if (ani != null) ani.SetTrigger("PointerDown");
            }

            // Passing false plays the animation but skips the TouchDown event.
            if (!isWithTouchDownCheck)
                return;

            if (this.TouchDown != null) this.TouchDown();
        }

        //custom callback invoked manually from Unity EventSystem callback
        public void OnPointerClickCustom(bool isWithTouchClickCheck = true)
        {
            if (!this.interactable)
                return;

            // A click ends the press with the "PointerUp" trigger, while a plain release fires
            // "PointerCancel".
            string animatorTriggerName = "PointerUp";

            for (int i = 0; i < animator_collection.Count; i++)
            {
                Animator ani = animator_collection[i];
                //causes exception after scene has transitioned (scene asset is destroyed?)
                if (ani != null)
                {
                    ani.SetTrigger(animatorTriggerName);
                }
                else
                {
                    // Drops animators that have been destroyed and steps i back so the shifted
                    // next entry is not skipped.
                    animator_collection.RemoveAt(i);
                    i--;
                }
            }

            if (!isWithTouchClickCheck)
                return;

            if (this.TouchClick != null) this.TouchClick();
        }

        //custom callback invoked manually from Unity EventSystem callback
        public void OnPointerUpCustom(bool isWithTouchUpCheck = true)
        {
            if (!this.interactable)
                return;

            // A release fires "PointerCancel"; the click that may follow fires "PointerUp".
            string animatorTriggerName = "PointerCancel";

            for (int i = 0; i < animator_collection.Count; i++)
            {
                Animator ani = animator_collection[i];
                if (ani != null) ani.SetTrigger(animatorTriggerName);
            }
            
            if (!isWithTouchUpCheck)
                return;

            if (this.TouchUp != null) this.TouchUp();
        }

    }
}
