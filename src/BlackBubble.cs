using UnityEngine;

public class BlackBubble : SingleBubble
{

	//To pop the bubble by tap
	public override void OnTouch()
	{
		// Outside the menu, tapping is handled like reaching the bottom; in the menu it only pops.
		if (GameManager.menu != true) 
		{
			GameManager.OnBottom ();
		}
		Instantiate(particles, transform.position, transform.rotation);
		Destroy (gameObject);
	}

	//To kill the bubble when it reaches the bottom
	public override void OnBottom()
	{
		Destroy (gameObject);
	}
}
