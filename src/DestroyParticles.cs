using UnityEngine;

public class DestroyParticles : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// Removes the effect one second after it spawns, so pops leave no objects behind.
		Destroy (gameObject, 1f);


	}
}
