/*
 * Switches on the assigned game object when ActivateStuff is called.
 */
using UnityEngine;

public class TestIsActive : MonoBehaviour {
    public GameObject stuff;

    public void ActivateStuff () {
        stuff.SetActive(true);
    }
}
