/*
 * A home-screen panel that starts a splash battle, with decorative particles around it. On wake-up
 * it binds the button command and label. ApplyModel sets the status sprite and shows the attached
 * particles. A press moves every attached particle into the free-flowing system at the same
 * positions, then empties and stops the attached system. It replays the attached system half a
 * second later, unless the start command or another press cancels that timer first.
 */
using System;
using System.Collections;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.i18n;
using Fenremex.App.UI;
using Fenremex.App.SplashBattle;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace Fenremex.App.LiveBattle
{
	public class SplashBattleMissionPanel : MonoBehaviourV2, IPointerDownHandler
	{
		[Inject]
		Babel babel;

		[InjectComponent("text")]
		Text text;

		public ParticleSystem attachedParticlesSystem;

		public ParticleSystem freeFlowingParticlesSystem;

		public BattleItemStatusSet battleItemStatusSet;

		public Image battleItemStatusImage;

		public string battleItemStatus;

		public CommandButton button;

		public void OnPointerDown(PointerEventData eventData)
		{

			// Cancels a pending resume from an earlier press, so only the latest press restarts
			// the particles.
			StopAllCoroutines();
			
			// detach from Circle
			ParticleSystem.Particle[] attachedBurst = new ParticleSystem.Particle[attachedParticlesSystem.maxParticles];

			// The buffer is sized to the system's maximum so every live particle fits; the return
			// value is how many were copied.
			var particles = attachedParticlesSystem.GetParticles(attachedBurst);

			for (int i = 0; i < particles; i++)
			{
				ParticleSystem.EmitParams emitParams = new ParticleSystem.EmitParams();
				// Only position carries over; other properties come from the free-flowing system's
				// own settings.
				emitParams.position = attachedBurst[i].position;

				freeFlowingParticlesSystem.Emit(emitParams, 1);
			}

			//now feel free to stop
			attachedBurst = new ParticleSystem.Particle[0];
			// Stop alone lets existing particles live on, so the system is first overwritten with
			// zero particles.
			attachedParticlesSystem.SetParticles(attachedBurst, 0);
			attachedParticlesSystem.Stop();


			StartCoroutine(ResumeAfterTime());	

		}

		override protected void AfterAwake()
		{
			//bind the command
			button.command = "cmd://mission/start-splashbattle";
			button.audioClipName = "sfx://button/forward";
			text.text = babel.GetText("SPLASH BATTLE");
		}

		public void ApplyModel(BattleItemModel model)
		{
			battleItemStatusImage.sprite = battleItemStatusSet.NameToSprite(model.status);
			battleItemStatus = model.status;

			StartParticles();
		}


		[ZeroQ.Subscribe("cmd://navigation/leave-home-screen")]
		public void StopParticles()
		{
			// The attached particles are hidden by deactivating their GameObject; StartParticles
			// and OnEnable reactivate it.
			attachedParticlesSystem.gameObject.SetActive(false);
		}

		private void StartParticles()
		{
			attachedParticlesSystem.gameObject.SetActive(true);
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			StartParticles();

			// Removes free particles left over when the panel is re-enabled.
			freeFlowingParticlesSystem.Clear();
		}


		[ZeroQ.Subscribe("cmd://mission/start-splashbattle")]
		public void OnActuallyClicked()
		{
			// Stops a pending resume once the battle is starting.
			StopAllCoroutines();
		}

		private IEnumerator ResumeAfterTime()
		{
			//make sure every last particle has been detached
			yield return new WaitForSeconds(0.5f);

			attachedParticlesSystem.Play();
			freeFlowingParticlesSystem.Clear();
		}

	}
}
