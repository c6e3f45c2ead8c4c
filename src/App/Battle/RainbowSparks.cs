/*
 * Colours a particle system through its colour-over-lifetime module from designer-assigned
 * gradients. Start enables the module and picks one of the five gradients at random, then Update
 * picks a new gradient every frame from only the first three.
 */
using UnityEngine;

namespace Fenremex.App.Battle
{
public class RainbowSparks : MonoBehaviour {

	public Gradient Grad1;
	public Gradient Grad2;
	public Gradient Grad3;
	public Gradient Grad4;
	public Gradient Grad5;

	Gradient Grad;
	int PickyNum;

	ParticleSystem thisParticleSystem;
	/// <summary>
	/// Module handle struct; setting its properties writes through to the particle system.
	/// </summary>
	ParticleSystem.ColorOverLifetimeModule col;

    void Start()
    {
		
		thisParticleSystem = this.GetComponent<ParticleSystem> ();
		col = thisParticleSystem.colorOverLifetime;
		col.enabled = true;


		// Range(1, 6) gives 1 to 5, one value per gradient.
		PickyNum = Random.Range (1, 6);

		if (PickyNum == 1){

			Grad = Grad1;

		}
		else if (PickyNum == 2){

			Grad = Grad2;

		}
		else if (PickyNum == 3){

			Grad = Grad3;

		}
		else if (PickyNum == 4){

			Grad = Grad4;

		}
		else if (PickyNum == 5){

			Grad = Grad5;

		}

		col.color = new ParticleSystem.MinMaxGradient (Grad);

    }

	void Update () {

		// Range(1, 4) gives 1 to 3, so from the first frame on only Grad1 to Grad3 appear.
		PickyNum = Random.Range (1, 4);

		if (PickyNum == 1){

			Grad = Grad1;

		}
		else if (PickyNum == 2){

			Grad = Grad2;

		}
		else if (PickyNum == 3){

			Grad = Grad3;

		}

		col.color = new ParticleSystem.MinMaxGradient (Grad);

	}
}
}
