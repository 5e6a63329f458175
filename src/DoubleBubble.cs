using UnityEngine;

public class DoubleBubble : Bubble 
{

	/// <summary>
	/// Static, so one SpeedUp affects all double bubbles, but only those starting afterwards, since
	/// it is applied in SubStart.
	/// </summary>
	static float speed = 2f;

	//Variable to control the state of pop of the bubble
	private bool tappedOnce = false;

	//Second state sprite
	public Sprite tappedOnceSprite;

	//Particles shown when the bubble pops
	public GameObject particles;

	//To check if you can float
	bool floatUp = false;

	//Starter script (in the type of bubble)
	public override void SubStart()
	{
		rb.velocity = new Vector2 (rb.velocity.x, Vector2.down.y * speed) ;
	}

	//Updater script (in the type of bubble)
	public override void SubUpdate()
	{
		//Limits speed

		if (rb.velocity.y < -4.5) 
		{

			// Caps the fall speed at 4.5 units per second.
			Vector3 velocity = rb.velocity;
			velocity.y = -4.5f;
			rb.velocity = velocity;

		}

		//To float up

		if (tappedOnce && floatUp) 
		{ 
			// floatUp makes the upward push of 10 happen once per tap.
			rb.velocity = new Vector2 (rb.velocity.x, Vector2.up.y * 10f);
			floatUp = false;
		}

	}

	//To increment double speed-bubble velocity
	public static void SpeedUp()
	{
		speed = speed + 0.5f;
	}

	///OnTouch script of the double (in the type of bubble)
	public override void OnTouch()
	{

		// Runs on both taps, so a double bubble scores twice.
		GameManager.ScorePoints ();

		// Destroy takes effect after the frame, so the lines below still run on the second tap.
		if (tappedOnce) {

			Instantiate (particles, transform.position, transform.rotation);
			Destroy (gameObject);

		}

		tappedOnce = true;
		floatUp = true;

		GetComponent<SpriteRenderer> ().sprite = tappedOnceSprite;

	}

	//OnBottom script of the double (in the type of bubble)
	public override void OnBottom()
	{
		// In the menu, reaching the bottom costs nothing.
		if (GameManager.menu != true) 
		{
			GameManager.OnBottom ();
		}

		Destroy (gameObject);

	}
}
