/*
 * Turns a UI button's command string into a GameManager call, and for "Right" and "Left" steps the
 * stored "Theme" preference through 0, 1 and 2 with wraparound before reloading content. An
 * unrecognized command does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonManager : MonoBehaviour 
{

	//Function: The script for usage of upper menu buttons
	public void ButtonPushed(string command) 
	{
		switch (command) 
		{

		case "Play":

			GameManager.Play ();
			break;

		case "Menu":

			GameManager.Menu ();
			break;

		case "Sound":

			GameManager.Sound ();
			break;
		
		case "Right":
			PlayerPrefs.SetInt ("Theme", PlayerPrefs.GetInt ("Theme") + 1);

			// Stepping right from 2 gives 3, which wraps to 0.
			if (PlayerPrefs.GetInt ("Theme") == 3) 
			{

				PlayerPrefs.SetInt ("Theme", 0);
			}

			GameManager.LoadContent();

			break;

		case "Left":
			PlayerPrefs.SetInt ("Theme", PlayerPrefs.GetInt ("Theme") - 1);
			// Stepping left from 0 gives -1, which wraps to 2.
			if (PlayerPrefs.GetInt ("Theme") == -1) 
			{

				PlayerPrefs.SetInt ("Theme", 2);
			}

			GameManager.LoadContent();

			break;

		case "Leaderboard":

			GameManager.OnShowLeaderboard ();

			break;

		case "Credits":

			GameManager.Credits ();

			break;

		default:
			break;

		}

	}
}
