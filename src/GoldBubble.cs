/*
 * Scores and spawns particles on each touch but is not destroyed; reaching the bottom removes it
 * without a miss.
 */
using UnityEngine;

public class GoldBubble : SingleBubble 
{
	public override void OnTouch()
	{
		GameManager.ScorePoints();
		Instantiate (particles, 
			transform.position, 
			transform.rotation);
	}

	public override void OnBottom()
	{
		Destroy (gameObject);
	}
}
