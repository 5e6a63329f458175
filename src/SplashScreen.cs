using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashScreen : MonoBehaviour 
{
	bool hide;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine (SplashScreenWait ());	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (hide) 
		{
			GetComponent<Image> ().enabled = false;
		}
	}

	IEnumerator SplashScreenWait()
	{
		// The splash image hides after 2 seconds.
		yield return new WaitForSeconds (2);
		hide = true;
	}
}
