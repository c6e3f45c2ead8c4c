/*
 * Renders one avatar tile from an AvatarItemModel, picking the locked or unlocked child view and
 * giving press feedback on the background. ApplyModel stores the model that the touch handlers
 * read, so presses before the first ApplyModel change nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.App.UI;
using Fenremex.App.AvatarShop.Models;

namespace Fenremex.App.AvatarShop.AvatarItemComponent
{
    public class AvatarItem : MonoBehaviourV2
    {
        public AvatarItemLocked lockedController;
        public AvatarItemUnlocked unlockedController;

        public ImageButton selfImageButton;
        public GenericButton selfGenericButton;

        public Sprite spriteDown;
        public Sprite spriteUp;
        public Image imageBackground;

        AvatarItemModel model;

        protected override void AfterAwake()
        {
            selfGenericButton.TouchDown += OnTouchDown;
            selfGenericButton.TouchUp += OnTouchUp;
        }

        public void ApplyModel(AvatarItemModel model)
        {
            this.model = model;

            // Locked avatars are forced to be unclickable. This writes back into the caller's
            // model instance, so later checks on that instance also see false.
            model.IsClickable = !model.IsLocked ? model.IsClickable : false;
            selfGenericButton.interactable = model.IsClickable;
            
            // The int overload of Random.Range excludes the upper bound, so the tilt is a whole
            // number of degrees from -5 to 4.
            RotateZ(Random.Range(-5,5));
            selfImageButton.ApplyModel(model.ButtonModel);

            SetStateLocked(model);
        }

        void SetStateLocked(AvatarItemModel model)
        {
            lockedController.gameObject.SetActive(model.IsLocked);
            unlockedController.gameObject.SetActive(!model.IsLocked);

            //If is Locked apply a locked model
            if (model.IsLocked)
            {
                lockedController.ApplyModel(model);
            }
            else
            {
                unlockedController.ApplyModel(model);
            }
        }

        void RotateZ(float rotZ)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, rotZ));
        }

        /// <summary>
        /// The pressed sprite only appears for clickable items, matching the interactable state set
        /// in ApplyModel.
        /// </summary>
        void OnTouchDown()
        {
            if (model != null && model.IsClickable)
                imageBackground.sprite = spriteDown;
        }

        void OnTouchUp()
        {
            if (model != null && model.IsClickable)
                imageBackground.sprite = spriteUp;
        }

    }
}
