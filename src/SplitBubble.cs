/*
 * Falling bubble that starts faster than SingleBubble and has a higher speed cap. Touching it
 * scores and pops it, and reaching the bottom outside the menu counts a miss.
 */
using UnityEngine;

public class SplitBubble : Bubble
{

	public GameObject particles;
	public GameObject splittedBubble;



	static float speed = 4.0f;

	public override void SubStart()
	{
		rb.velocity = new Vector2 (rb.velocity.x, Vector2.down.y * speed);
	}

	public override void SubUpdate()
	{
		// The cap is 5.8. After four speed-ups the start speed is 4 + 4 × 0.5 = 6, which this
		// clamp cuts back to 5.8.
		if (rb.velocity.y < -5.8f) 
		{
			Vector3 velocityLimit = rb.velocity;
			velocityLimit.y = -5.8f;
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
