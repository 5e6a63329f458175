using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BubbleSpawner : MonoBehaviour
{
	
	public Transform[] bubbles;
	/// <summary>
	/// Incremented before the check below, so spawns 1 to 4 are always point bubbles.
	/// </summary>
	public static int bubbleIterator; //This iterator gives the first bubbles of tutorial a constant order

	private int bubbleToSpawn; //This variable defines which bubble is going to spawn
	public static bool speedUp;

	private bool running;
	/// <summary>
	/// Seconds between spawns is 1/spawnRate: 1 gives 1 s, 1.5 about 0.67 s, 2 gives 0.5 s.
	/// </summary>
	public static float spawnRate = 1f; //This variable can decrement and increment the spawn rate of the bubbles

	private bool bubbleAgain = true; //This is to reset the coroutine

	void Start () 
	{
		StartCoroutine (WaitToSpeedUp ());
		GameManager.SubStart ();
	}

	void  Update ()
	{
		//Spawn in menu mode
		if (GameManager.menu) 
		{
			if (bubbleAgain) 
			{

				// Ids 0 to 2 only, so the menu never spawns a black bubble.
				int bubbleToSpawn = Random.Range (0, 3);

				// Viewport y 2.2 places the bubble above the screen; the menu uses the full width,
				// the game 0.15 to 0.85.
				var bubble = Instantiate (bubbles [bubbleToSpawn], Camera.main.ViewportToWorldPoint (new Vector3 (Random.Range (0.0f, 1f), 2.2f, Camera.main.nearClipPlane)), transform.rotation);
				// Removed after 80 s even if it never reaches the bottom.
				Destroy (bubble.gameObject, 80f);

				bubbleAgain = false;

				StartCoroutine (WaitToSpawn ());

			}

		} 

		//Spawn in game mode 
		else 
		{

			//Start of the game, Tutorial iterator and bubbles
			if (bubbleAgain) 
			{

				bubbleIterator = bubbleIterator + 1;

				if (bubbleIterator < 5)
				{
					bubbleToSpawn = 0;
				} 

				else 
				{
					//id 0 -> point
					//id 1 -> x2
					//id 2 -> x3
					//id 3 -> black

					bubbleToSpawn = Random.Range (0, 24);

						if (bubbleToSpawn <= 12) 
						{
							bubbleToSpawn = 0;
						} 

						else if (bubbleToSpawn <= 17) 
						{
							bubbleToSpawn = 1;
						} 

						else if (bubbleToSpawn <= 21) 
						{
							bubbleToSpawn = 2;
						} 

						else 
						{
							bubbleToSpawn = 3;
						}
				}

				var bubble = Instantiate (bubbles [bubbleToSpawn], Camera.main.ViewportToWorldPoint (new Vector3 (Random.Range (0.15f, 0.85f), 2.2f, Camera.main.nearClipPlane)), transform.rotation);
				Destroy (bubble.gameObject, 80f);

				// Stays false until WaitToSpawn ends, giving at most one spawn per interval.
				bubbleAgain = false;

				StartCoroutine (WaitToSpawn ());

			} 

		}

		// running keeps a second 10-second timer from starting while one is pending; Reset may clear
		// speedUp after a timer ends, so the next one starts whether or not the flag is still set.
		if (!running)
		{
			StartCoroutine (WaitToSpeedUp ());
		}

		GameManager.SubUpdate ();
	}

	//To set a waiting time to spawn the next bubble
	IEnumerator WaitToSpawn()
	{
		yield return new WaitForSeconds (1/spawnRate);
		bubbleAgain = true;
	}

	//To time the Game Mode
	IEnumerator WaitToSpeedUp()
	{
		running = true;
		yield return new WaitForSeconds(10);
		running = false;
		speedUp = true;

	}

	static IEnumerator WaitToHide()
	{
		yield return new WaitForSeconds (2);
	}


	public static void SpeedUp()
	{
		speedUp = false;
		// Each call adds half a bubble per second.
		spawnRate = spawnRate + 0.5f;

		WaitToHide ();

	}

}
