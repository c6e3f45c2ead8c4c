/*
 * Advances the emitter by 10 seconds at Start before playing it, so it begins already populated.
 */
using UnityEngine;

namespace Fenremex.App.QuestionType_ExtremeMultiSelect{
public class ParticleWarmer : MonoBehaviour 
{
	public ParticleSystem emitter;
	
	private float initialTime = 10f;

	void Start () 
	{
		emitter.Simulate(initialTime);
		emitter.Play();
	}
}

}
