/*
 * Drives the end-of-level sequence. The player manager calls SetCamera and later LoadEndScreen.
 * That call announces the level end, starts growing the camera's far plane, and picks win or lose
 * timing and sound. On a loss it also vibrates the device and winds the time scale down. Update
 * then grows the far plane, lowers the time scale, and publishes the finished command once the
 * chosen delay has passed in unscaled time.
 */
using UnityEngine;
using Fenremex.Core.IOC;

namespace Fenremex.App.ThreeWayQ
{
	public class ThreeWayQEndScreenManager : MonoBehaviourV2
	{
		/// <summary>
		/// SPEED_TIME is how fast the time scale falls on a loss, SPEED_FAR_PLANE is the far-plane
		/// growth in units per scaled second, and FAR_PLANE_EXPANDED is where that growth stops.
		/// </summary>
		const float SPEED_TIME = 1.42f, SPEED_FAR_PLANE = 100f, FAR_PLANE_EXPANDED = 600f;

		public GameObject EndOfLevelButtonContainer;

		public GameObject SfxObj;

		bool _isTimeScaleToZero = false;

		bool _isButtonEndOfLevelLoaded = false;

		float _timeStampLevelEnded;

		float _delay;

		Camera camera;

		bool isFarPlaneExpanding = false;

		ThreeWayQSfxManager _sfxManager;

		public void Start()
		{
			// A timestamp of float.MaxValue keeps the delay check false until a win or loss sets a
			// real time.
			_timeStampLevelEnded = float.MaxValue;
			_sfxManager = SfxObj.GetComponent<ThreeWayQSfxManager>();
		}

		public void SetCamera(Camera camera)
		{
			this.camera = camera;
		}

		/// <summary>
		/// Load the endscreens, 
		/// </summary>
		public void LoadEndScreen(bool isWin)
		{
			bus.Publish("cmd://3wayq/levelEndDetected");

			ExpandFarPlane();

			if (isWin)
			{
				LoadWinScreen();
			}
			else
			{
				LoadLoseScreen();
			}
		}

		void ExpandFarPlane()
		{
			isFarPlaneExpanding = true;
		}

		void LoadWinScreen()
		{
			// A win publishes the finished command 3 unscaled seconds after this moment.
			_timeStampLevelEnded = Time.unscaledTime;
			_delay = 3f;
			_sfxManager.CrossFadeToSfxLevelEnd(SfxType.SfxOnWinEndLoop, false);
		}

		void LoadLoseScreen()
		{
			_timeStampLevelEnded = Time.unscaledTime;
			// A loss waits 1.7 seconds and also starts lowering the time scale.
			_delay = 1.7f;
			CustomVibration.Vibrate(1000);
			_isTimeScaleToZero = true;
			_sfxManager.CrossFadeToSfxLevelEnd(SfxType.SfxOnLose, true);
		}

		void LoadEndOfLevelButton()
		{
			bus.Publish("cmd://3wayq/finished");
		}

		void Update()
		{
			CheckForButtonEndOfLevel();

			CheckTimeScaling();

			CheckPlaneExpanding();
		}

		void CheckForButtonEndOfLevel()
		{
			// Unscaled time is used so the delay still runs out while the time scale is near zero.
			// The flag makes the finished command fire once.
			if (!_isButtonEndOfLevelLoaded && Time.unscaledTime > _timeStampLevelEnded + _delay)
			{
				_isButtonEndOfLevelLoaded = true;
				//Load the end of game button
				LoadEndOfLevelButton();
			}
		}

		void CheckPlaneExpanding()
		{
			if (!isFarPlaneExpanding) return;

			// Growth uses scaled time, so after a loss it slows down along with the time scale.
			camera.farClipPlane = Mathf.MoveTowards(camera.farClipPlane, FAR_PLANE_EXPANDED, SPEED_FAR_PLANE * Time.deltaTime);
		}

		void CheckTimeScaling()
		{
			if (!_isTimeScaleToZero) return;

			// Time.deltaTime is itself scaled, so each step is proportional to the current scale.
			// At about 60 fps each frame keeps roughly 97.6% of the scale, which eases it toward
			// zero.
			Time.timeScale = Mathf.MoveTowards(Time.timeScale, 0, Time.deltaTime * SPEED_TIME);
		}
	}
}
