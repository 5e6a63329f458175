/*
 * Initializes Unity Ads with the Android game ID at startup, but only where Advertisement reports
 * support.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ShowAdOnStart : MonoBehaviour 
{
	private string gameId;

	string androidGameId = "YOUR_ANDROID_GAME_ID";
	string iosGameId = "YOUR_IOS_GAME_ID";
	public bool enableTestMode = false;
	// Use this for initialization
	void Start () 
	{
		gameId = androidGameId;
		if (Advertisement.isSupported) 
		{
			Advertisement.Initialize(gameId);
		}
	}
}
