/*
 * Spawns menu bubbles once per second just above the top of the view at a random x, and destroys
 * each one after five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Menu : MonoBehaviour 
{
	public Transform[] bubbles;
	bool bubbleAgain = true;
	float spawnRate = 1f;

	void Update()
	{
		if (bubbleAgain) 
		{
			// Integer Random.Range excludes 3, so index 0, 1 or 2 is chosen and bubbles needs at
			// least three entries.
			int bubbleSelector =  Random.Range(0, 3);
			Transform newBubble = Instantiate (bubbles[bubbleSelector], 
				Camera.main.ViewportToWorldPoint(new Vector3(Random.Range(0f, 1f), 1.2f, Camera.main.nearClipPlane)), 
				transform.rotation);
			Destroy (newBubble.gameObject, 5.0f);
			bubbleAgain = false;
			StartCoroutine (WaitToSpawn());
		}
	}

	IEnumerator WaitToSpawn()
	{
		// The flag stays false during the wait, so only one spawn is pending at a time.
		yield return new WaitForSeconds (1 / spawnRate);
		bubbleAgain = true;
	}
}
