/*
 * Shows a dent sprite picked at random from Sprites, turns it toward the camera every frame, and
 * destroys it 0.2 seconds later. SetCameraTransform must be called before the first Update runs.
 */
using UnityEngine;

namespace Fenremex.App.Catapult
{
	public class CatapultDentManager : MonoBehaviour
	{
		public Sprite[] Sprites;

		Transform camTransform;

		// Use this for initialization
		void Start()
		{
			GetComponent<SpriteRenderer>().sprite = Sprites[Random.Range(0, Sprites.Length)];
			Destroy(gameObject, 0.2f);
		}

		public void SetCameraTransform(Transform transform)
		{
			camTransform = transform;
		}

		// Update is called once per frame
		void Update()
		{
			transform.LookAt(new Vector3(camTransform.position.x, camTransform.position.y, camTransform.position.z),
				Vector3.up);
		}
	}
}
