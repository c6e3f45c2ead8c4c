/*
 * Shows the current avatar on the profile, with its name and a button that publishes the avatar
 * change start command.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.App.UI;

namespace Fenremex.App.AvatarShop.AvatarItemComponent
{
    public class AvatarItemProfile : MonoBehaviourV2 
    {
		[InjectComponent("txtName")]
		Text txtName;

		public Image ImageAvatar;

		[InjectComponent("btnUpdate")]
		ImageButton btnUpdate;

        public VerticalLayoutGroup bodyLayoutGroup;        
        
        protected override void AfterAwake()
        {
        }

        public void ApplyModel(Sprite sprite, string name)
        {
            // The tilt is first reset, then replaced with a new random whole-degree angle from -5
            // to 4 once the sprite is set. Each call therefore gives a fresh angle.
            RotateZ(0.0f);
            txtName.text = name;
            txtName.color = Color.black;
            txtName.alignment = TextAnchor.MiddleCenter;
            txtName.resizeTextForBestFit = true;
            // A minimum size of 60 keeps best fit from shrinking the name below that size.
            txtName.resizeTextMinSize = 60;

            ImageAvatar.sprite = sprite;
            RotateZ(Random.Range(-5, 5));

            btnUpdate.ApplyModel(new ButtonModel()
			{
                command = "cmd://avatar/avatarchange/start",               
			});
        }

        void RotateZ(float rotZ)
        {
            transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, rotZ));
        }
    }
}
