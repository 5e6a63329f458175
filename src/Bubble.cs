using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Bubble : MonoBehaviour 
{

	/// <summary>
	/// Static and shared by every bubble, rewritten in each Start. Viewport y of -6 lies six screen
	/// heights below the bottom edge.
	/// </summary>
	private static float bottomOfScreen; // To get the bottom limit of the screen based on the viewport
	private float myPos;

	private CircleCollider2D myCollider;

	protected Rigidbody2D rb;

	private bool collision = false; //Helps to recognize if the bubble is first floating in space

	private float offsetValue; //Value of the collider offset

	//Function: To pop the bubble by tap
	public abstract void OnTouch ();

	//Function: Bubble type script's override starter 
	public abstract void SubStart();

	//Function: Bubble type script's override updater
	public abstract void SubUpdate();
		
	//Function: To kill the bubble when it reaches the bottom
	public abstract void OnBottom ();

	//Function: Bubble class' function to start its variables
	public void Start()
	{
		//To get the bottom limit from a point below the viewport
		bottomOfScreen = Camera.main.ViewportToWorldPoint(new Vector3(0, -6, 0)).y;
	
		//We get the data about its components 
		myCollider = GetComponent<CircleCollider2D>();
		// Must be set before SubStart, because subclasses use rb there.
		rb = GetComponent<Rigidbody2D>();
	
		//Script for the type of bubble
		SubStart ();
	}

	//Function: Bubble class' function to update its state
	private void Update()
	{
		//Chain for offset's collision
		ColliderOffset ();

		myPos = Camera.main.ViewportToWorldPoint (transform.position).y;
	
		// Checked every frame; the shown subclasses destroy the bubble here, otherwise OnBottom
		// would repeat each frame.
		if (myPos <= bottomOfScreen) 
		{
			OnBottom ();
		}

		//Script for the type of bubble
		SubUpdate();
	
	}

	//Function: Changes the collider offset when the bubble is not colliding
	void ColliderOffset()
	{

		if (!collision) 
		{

			Vector2 offsetCalcul = myCollider.offset;

			// At vertical speed -2 the stored value is -0.11, and the negation below makes the
			// collider y offset +0.11.
			offsetCalcul.y = offsetValue = rb.velocity.y * 0.055f; 

			myCollider.offset = -offsetCalcul;
		}
	}


	//Function: Fixes the collider offset and bubble rotation based on the angle of the rotation
	IEnumerator NormalizeAngle() 
	{
	
		// Runs once per frame until the bubble is destroyed.
		while (true) 
		{
		
			//This is for updating again when the preview while is done
			yield return null;
	
			Vector3 rotation = transform.rotation.eulerAngles;

			//Chain to keep Z between 0 and 360
			if (rotation.z < -1) 
			{

				// Unity returns euler angles within 0 to 360, so these wraps only catch values
				// past a 1-degree margin.
				rotation = new Vector3 (rotation.x, rotation.y, 359f);

			} 

			else if (rotation.z > 361) 
			{

				rotation = new Vector3 (rotation.x, rotation.y, 1f);

			}

			//Uses the changes
			transform.rotation = Quaternion.Euler (rotation);

			//Fixes the offsets
			Vector2 colliderOffset = myCollider.offset;
	
			//We update the value again to make a better normalization
			offsetValue = rb.velocity.y * 0.055f; 

			//We check the angle of the rotation
			//Based on the angle, the collider offset is fixed to correct the bubble rotation
			if (rotation.z < 45 || rotation.z > 315) 
			{

				// Exactly 45, 135, 225 or 315 degrees match no branch and leave the offset as it
				// was.
				colliderOffset.y = -offsetValue;

			} 

			else if (rotation.z > 45 && rotation.z < 135) 
			{

				colliderOffset.x = -offsetValue;

			} 

			else if (rotation.z > 135 && rotation.z < 225) 
			{

				colliderOffset.y = offsetValue;

			} 

			else if (rotation.z > 225 && rotation.z < 315) 
			{
				colliderOffset.x = offsetValue;

			}
	
			// Only one axis changes per frame; the other keeps its previous value.
			myCollider.offset = colliderOffset;
		

		}

	}

	//Function: Checks if the bubble is colliding and starts the normalizer coroutine
	void OnCollisionEnter2D(Collision2D collider) 
	{		

		if (!collision) 
		{

			// Only the first collision starts the loop; from then on it sets the offset instead of ColliderOffset.
			collision = true;
			StartCoroutine ("NormalizeAngle");
	
		}
	
	}
}
