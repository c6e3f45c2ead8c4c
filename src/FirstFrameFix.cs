/*
 * Starts an Animator state by name, plus an optional second state, then runs a zero-time Update so
 * the first rendered frame already shows that pose.
 */
using UnityEngine;

public class FirstFrameFix : MonoBehaviour {

    Animator animator;
    public string AnimationName = string.Empty;
    public string ColorName = string.Empty;

	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
        animator.Play(AnimationName);
        if (!string.IsNullOrEmpty(ColorName)) {
            animator.Play(ColorName);
        }
        animator.Update(0);
    }
}
