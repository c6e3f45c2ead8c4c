/*
 * Drives one leaderboard tile's placement and animations, while its display item draws the text
 * and images. Move lifts the tile onto a top layer and sets up the slots it leaves and enters.
 * EndGoingOutOfPlaceSequence then needs those slots and starts LerpingToPosition, which triggers
 * "goInPlace". EndGoingInPlaceSequence releases the slots and announces the end. The slots list is
 * shared with the room screen and indexed by place, and Delete, Show and CallAttention each end in
 * a bus message that the room screen reacts to.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Fenremex.App.LiveBattle
{
    public class LiveBattlePlayer : MonoBehaviourV2
    {
        /// <summary>
        /// While travelling, the tile is parented here so no slot's layout positions it, and it can
        /// be drawn above the list.
        /// </summary>
        [Inject("go://RoomTopLayer")]
        private RectTransform topLayer;

        /// <summary>
        /// Draws the tile's number, name, scores and icons; most calls here forward to it.
        /// </summary>
        public LiveBattlePlayerDisplay item; 

        /// <summary>
        /// Index into slots of the slot the tile sits in; Move reads it as the slot being left.
        /// </summary>
        private int position;
        public Animator animator;

        /// <summary>
        /// Start point of the travel lerp, captured in Move in world space.
        /// </summary>
        private Vector2 initialTransformPosition;
        /// <summary>
        /// Layout elements of the slot being left and the destination slot; they are set in Move
        /// and cleared in EndGoingInPlaceSequence.
        /// </summary>
        private LayoutElement startingSlot1, startingSlot2;
        /// <summary>
        /// Tile height, used as the full height the two slots lerp between.
        /// </summary>
        private float desiredSlotHeight;
        private int desiredPosition;

        /// <summary>
        /// Replaced in ApplyModel by the room screen's own list, so place indices match the room's
        /// slots.
        /// </summary>
        private List<RectTransform> slots = new List<RectTransform>();
        //Variables are reset after animation is over

        public void ApplyModel(PlayerModel model, int place, bool hidden, List<RectTransform> slots, bool isGameStillOn)
        {
            this.slots = slots;
            item.ApplyModel(model, place, isGameStillOn);
            position = place;
            // Parenting to the slot lets the slot's layout place the tile; place must be a valid
            // index into slots.
            transform.SetParent(slots[place].transform);
            if(hidden)
            {
                // Played directly so a newly added tile starts invisible until Show triggers
                // "show".
                animator.Play("Hidden");
            }
        }

        public void SetPlace(int place)
        { 
            position = place;
            transform.SetParent(slots[place].transform);
            if (item != null)
            {
                item.SetPlace(place);
            }
        }

        /// <summary>
        /// The offset changes only the shown number: SetPlace(5, -1) parents to slot 5 but the item
        /// shows 5 + (-1) = 4 as the place, which displays as "5".
        /// </summary>
        public void SetPlace(int place, int displayModificator)
        {
            SetPlace(place);
            item.SetPlace(place + displayModificator);
        } 

        //Triggers hide animation
        public void Delete()
        {
            // Stops any running lerp or count-up so nothing keeps writing to a tile that is being
            // hidden.
            StopAllCoroutines();
            animator.SetTrigger("hide");
        }

        //Triggers show animation
        public void Show()
        {
            animator.SetTrigger("show");
        }
         
        public void Move(int newPosition)
        {
            desiredPosition = newPosition;
            // The tile's own height becomes the height the vacated slot holds and the destination
            // slot grows to.
            desiredSlotHeight = GetComponent<RectTransform>().sizeDelta.y;
            initialTransformPosition = transform.position;
            animator.SetTrigger("goOutOfPlace");
            // Keeping the world position means the tile does not jump when it changes parent;
            // SetAsLastSibling draws it above the layer's other children.
            transform.SetParent(topLayer, true);
            transform.SetAsLastSibling();

            // Uses the current position, so any SetPlace call before Move decides which slot
            // counts as the one being left.
            startingSlot1 = slots[position].GetComponent<LayoutElement>();
            startingSlot2 = slots[desiredPosition].GetComponent<LayoutElement>();

            // The old slot is pinned at the tile's height so the list does not collapse the moment
            // the tile leaves it.
            startingSlot1.enabled = true;
            startingSlot1.minHeight = desiredSlotHeight;

            // The destination slot starts at zero height and opens up during LerpingToPosition.
            startingSlot2.enabled = true;
            startingSlot2.minHeight = 0;     
        }

        //Sets messages to control animation
        public void EndGoingOutOfPlaceSequence()
        {
            // Published before the lerp starts so the room screen can renumber every tile while
            // this one travels.
            bus.Publish("cmd://live-battle/room/ui/player/went-out-of-place", this);
            transform.SetParent(topLayer);
            // Depends on startingSlot1 and startingSlot2 from Move; calling it without a Move
            // first fails on null slots.
            StartCoroutine(LerpingToPosition());
        }

        //Int the meantime, it is decreasing the size of the starting slot while increasing the size of the destination slot
        //so it will make a nice fading effect. Also, moving the placeholder to its new position
        public System.Collections.IEnumerator LerpingToPosition()
        {
            // Runs for 0.5 s with the same fraction for both slots. With a tile height of 100, at
            // 0.25 s the old slot is 50 tall and the new slot is 50 tall, so the list's total
            // height stays constant.
            float lerpTime = 0.5f;
            float timeElapsed = 0;

            while (timeElapsed < lerpTime)
            {              
                startingSlot1.minHeight = Mathf.Lerp(desiredSlotHeight, 0, timeElapsed / lerpTime);
                startingSlot2.minHeight = Mathf.Lerp(0, desiredSlotHeight, timeElapsed / lerpTime);
                // Time advances before the position step, so the tile's position runs one frame
                // ahead of the slot heights.
                timeElapsed += Time.deltaTime;
                // Aims at the destination slot's current position, which moves as the slots
                // resize, so the tile follows the opening gap.
                transform.position = Vector3.Lerp(initialTransformPosition, startingSlot2.transform.position, timeElapsed / lerpTime);
                yield return new WaitForFixedUpdate();
            }
            // After the loop the tile joins its destination slot, and the animator takes over with
            // "goInPlace".
            transform.SetParent(slots[desiredPosition]);
            animator.SetTrigger("goInPlace");
        }


        //Setting the variables of the slots to null so they can be used in another player
        public void EndGoingInPlaceSequence()
        {
            // Disabling the layout elements hands slot sizing back to the layout. Nulling them
            // means this must follow a Move, or the next call fails on null.
            startingSlot1.enabled = false;
            startingSlot2.enabled = false;
            startingSlot1 = null;
            startingSlot2 = null;
            bus.Publish("cmd://live-battle/room/ui/player/went-in-place", this);
        }

        //Send the message that the hide animation is over so the RoomBuilder can pool this player
        public void EndDeleteSequence()
        {
            bus.Publish("cmd://live-battle/room/ui/player/delete-animation-end", this);
        }
        
        //Send the message that the show animation is over
        public void EndShowSequence()
        {
            bus.Publish("cmd://live-battle/room/ui/player/add-end", this);
        }

        public void CallAttention(PlayerModel model, bool isShield)
        {
             animator.SetTrigger("callAttention");
             // The count-up starts from the numbers the item currently shows.
             StartCoroutine(UpdateCoinsOrPoints(model, isShield));
        }

        private System.Collections.IEnumerator UpdateCoinsOrPoints(PlayerModel model, bool isShield)
        {
            // Steps every 0.1 s over 0.5 s from the shown values toward the model's values. With
            // 10 coins going to 20, the tick at 0.2 s shows (int)Mathf.Lerp(10, 20, 0.4) = 14; the
            // int cast truncates fractions.
            float lerpTime = 0.5f;
            float timeElapsed = 0;
            float tickTime = 0.1f;

            var oldCoins = item.coins;
            var oldPoints = item.points;
            while (timeElapsed <= lerpTime)
            {
                var lerpedCoins = (int)Mathf.Lerp(oldCoins, model.coins, timeElapsed / lerpTime);
                var lerpedPoints = (int)Mathf.Lerp(oldPoints, model.points, timeElapsed / lerpTime);
                item.SetPoints(lerpedCoins, lerpedPoints, isShield);
                timeElapsed += tickTime;
                yield return new WaitForSeconds(tickTime);            
            }
            // Sent with no payload, unlike the tile's other completion messages, once the count-up
            // loop ends.
            bus.Publish("cmd://live-battle/room/ui/player/update-end");
        }

        public void UpdateModel(PlayerModel model, bool isGameStillOn)
        { 
            // Writes the new numbers at once, with no count-up; the item keeps its cached model
            // for the state icon.
            item.SetPoints(model.coins, model.points, isGameStillOn);
        }
    }
}
