/*
 * An answer target that reacts to projectile hits and clicks. A collision with a collider tagged
 * Projectile while the game state is Pending publishes the hit target and the chosen answer on the
 * bus. It then hands the target's rigidbody over to physics and spawns a cloud puff and a dent at
 * the first contact point. Clicking the target asks the bus to play the answer's audio clip.
 */
using Fenremex.App.QuestionType_Choice;
using Fenremex.Core.IOC;
using UnityEngine;

namespace Fenremex.App.Catapult
{
	public class CatapultTarget : MonoBehaviourV2
	{
		public ChoiceAnswerModel model;
		public GameObject cloudPuffPrefab;
		public GameObject dentPrefab;
		private GameObject dentInstance;

		private AudioSource targetAudio;

		private new Camera camera;
		private Rigidbody rb;

		private const string PROJACTILE_TAG = "Projectile";


		private System.Collections.Generic.List<GameObject> particleEmitters =
			new System.Collections.Generic.List<GameObject>();

		void Start()
		{
			targetAudio = this.GetComponent<AudioSource>();

			rb = GetComponent<Rigidbody>();
		}

		public void SetCamera(Camera cam)
		{
			camera = cam;
		}

		/// <summary>
		/// Empty here; PanelCatapultTarget overrides it to tint its panel.
		/// </summary>
		public virtual void SetColor(Color32 color)
		{
		}

		public CatapultTarget GetCorrectTarget()
		{
			// Returns this target only when its model exists and is marked correct, and null
			// otherwise.
			return (model != null && model.is_correct) ? this : null;
		}

		private void OnCollisionEnter(Collision col)
		{
			if (col.collider.tag == PROJACTILE_TAG && CatapultScreen.currentGameState == CatapultGameState.Pending)
			{
				bus.Publish("model://catapult/target-hit", this);
				bus.Publish("cmd://choice-question/question-clicked", model);
				// With isKinematic off, the collision can push the target.
				rb.isKinematic = false;
				OnHit(col.contacts[0].point);
			}
		}

		private void OnHit(Vector3 position)
		{
			InstantiatePuffs(position);
			InstantiateDent(position);
		}

		private void InstantiatePuffs(Vector3 position)
		{
			var particleGameObject = Instantiate(cloudPuffPrefab);
			particleGameObject.transform.SetParent(this.transform);
			particleGameObject.transform.position = position;
			particleGameObject.transform.eulerAngles = Vector3.zero;
			// Puffs stay parented to the target and are kept in particleEmitters.
			particleEmitters.Add(particleGameObject);

			targetAudio.Play();
		}

		private void InstantiateDent(Vector3 position)
		{
			dentInstance = Instantiate(dentPrefab, position, Quaternion.identity) as GameObject;
			dentInstance.transform.SetParent(this.transform);
			dentInstance.transform.localRotation = Quaternion.identity;
			// SetCamera must have been called before any hit, because the dent faces this camera
			// every frame.
			dentInstance.GetComponent<CatapultDentManager>().SetCameraTransform(camera.transform);
		}

		public void SetModel(ChoiceAnswerModel model)
		{
			this.model = model;
		}

		void OnMouseDown()
		{
			bus.Publish("cmd://audio-clip/play", model.model.audio_url_clip);
		}
	}
}
