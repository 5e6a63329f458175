/*
 * Sends OnTouch, with the hit point, to the 2D collider under each touch that has just begun;
 * objects without OnTouch are ignored.
 */
using UnityEngine;

public class InputManager : MonoBehaviour 
{
	RaycastHit2D hit;
	void Update()
	{
		if (Input.touchCount > 0) 
		{
			foreach (Touch touch in Input.touches)
			{
				if (touch.phase == TouchPhase.Began)
				{
					Vector3 wp = Camera.main.ScreenToWorldPoint(touch.position);
					// A zero direction makes this a point query at the touch position.
					RaycastHit2D hit = Physics2D.Raycast(wp, Vector2.zero);
					if (hit) 
					{
						GameObject other = hit.transform.gameObject;
						other.SendMessage("OnTouch", hit.point, SendMessageOptions.DontRequireReceiver);
					}
				}
			}//for
		}//if touch
	}
}
