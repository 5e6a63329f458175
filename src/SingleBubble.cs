/*
 * Regular falling bubble. It starts moving down at a speed shared by all instances, scores and
 * pops when touched, and counts a miss at the bottom outside the menu.
 */
using UnityEngine;

public class SingleBubble : Bubble
{
	public GameObject particles;

	static float speed = 3.0f;

	public override void SubStart()
	{
		rb.velocity = new Vector2 (rb.velocity.x, Vector2.down.y * speed);
	}

	public override void SubUpdate()
	{
		// The fall is capped at 5.5. After six speed-ups the start speed is 3 + 6 × 0.5 = 6, which
		// this clamp cuts back to 5.5.
		if (rb.velocity.y < -5.5f) 
		{
			Vector3 velocityLimit = rb.velocity;
			velocityLimit.y = -5.5f;
			rb.velocity = velocityLimit;
		}
	}

	public static void SpeedUp()
	{
		speed += .5f;
	}

	public override void OnTouch()
	{
		GameManager.ScorePoints();
		Instantiate (particles, 
					   transform.position, 
					   transform.rotation);
		Destroy (gameObject);
	}

	public override void OnBottom()
	{
		if (!GameManager.menu) 
		{
			GameManager.OnBottom ();
		}
		Destroy (gameObject);
	}
}
