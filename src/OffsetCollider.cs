using UnityEngine;

public class OffsetCollider : MonoBehaviour 
{
	Collider2D myCollider;
	Rigidbody2D rb;

	void Start()
	{
		myCollider = GetComponent<Collider2D> ();
		rb = GetComponentInChildren<Rigidbody2D> ();
	}
	
	void Update() 
	{
		ColliderOffset ();
	}

	void ColliderOffset()
	{
		Vector2 offset = myCollider.offset; 		//the current offset hold by the collider
		// Moves the collider against the fall, scaled by speed: at -5.5 units per second the
		// offset is about 0.3 upward.
		offset.y = rb.velocity.y * .055f; 			//offset depends on the vertical velocity
		myCollider.offset = -offset; 			//apply the change to the collider
	}
}
