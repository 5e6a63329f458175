/*
 * Static controller for the game's state. SubStart caches scene objects and resources once, and
 * the other methods switch the UI between the menu, play, credits and game-over layouts. Bubbles
 * call ScorePoints and OnBottom, which update the score and the miss count until the fourth mark
 * ends the round in GameOver. The public flags menu and gameOver are read by bubble scripts, and
 * BubbleSpawner's static state is reset each time a round starts or the menu opens. High score,
 * lifetime pops, sound and theme persist in PlayerPrefs. SubStart must run before any other
 * method, because the others dereference the fields it fills.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Com.Google.Android.Gms.Games.Stats;

public static class GameManager
{
	/// <summary>
	/// Points in the current round; Reset zeroes it, and GameOver reads it for the high score,
	/// lifetime total and leaderboards.
	/// </summary>
	static int m_score = 0;
	static GameObject scoreObject;
	static Text textScore;
	static GameObject highScore;
	static GameObject lifetime;


	/// <summary>
	/// Mark count: 0 in the menu and after game over, 1 when a round starts, and 4 ends the round;
	/// it also drives the X Marks animator's "Marks" parameter.
	/// </summary>
	static int xMarks;
	static GameObject xMarksObject;
	static Animator xMarksAnim;

	static GameObject title;

	static GameObject playButton;
	static GameObject sound;

	static Animator slidingAnim;
	/// <summary>
	/// True while the menu is up; bubbles check it so misses behind the menu do not count.
	/// </summary>
	public static bool menu;

	static GameObject popParticle;

	/// <summary>
	/// Set by GameOver and cleared by Reset; while it is true, ScorePoints and OnBottom do nothing.
	/// </summary>
	public static bool gameOver;
	static GameObject heartPop;

	static Sprite soundSprite;
	static Sprite muteSprite;

	static Image soundButton;
	static Image replayButton;
	static Image homeButton;
	static Image leftArrow;
	static Image rightArrow;
	static Image background;

	static AudioClip ding;

	static Animator scoreAnim;

	static GameObject leaderboardObject;
	static Image leaderboardButton;

	static GameObject creditsObject;
	static Image creditsButton;
	static GameObject creditsReturn;

	static GameObject newHighScore;
	static int gamesPlayed;
	static ShowOptions options;
	static bool isCredits;
	static GameObject creditsText;

	public static void SubStart()
	{
		soundButton = GameObject.Find ("Sound").GetComponent<Image>();

		scoreObject = GameObject.Find("Score Text");
		xMarksObject = GameObject.Find ("X Marks");
		playButton = GameObject.Find ("Play");
		sound = GameObject.Find ("Sound");
		title = GameObject.Find ("Title");
		popParticle = Resources.Load ("Prefabs/Pop Blue") as GameObject;
		heartPop = Resources.Load ("Prefabs/Heart Pop") as GameObject;

		// Captured before the saved sound setting can swap in the mute icon, so the unmuted sprite
		// can be restored later.
		soundSprite = soundButton.sprite;

		highScore = GameObject.Find ("High");
		lifetime = GameObject.Find ("Lifetime");

		slidingAnim = GameObject.Find ("Sliding").GetComponent<Animator> ();

		textScore = scoreObject.GetComponent<Text>();
		xMarksAnim = xMarksObject.GetComponent<Animator> ();

		// The mute icon is the second sprite of the Graphics/Sound sheet, so that sheet needs at
		// least two sprites.
		muteSprite = Resources.LoadAll<Sprite> ("Graphics/Sound")[1];

		replayButton = GameObject.Find ("Replay").GetComponent<Image> ();
		homeButton = GameObject.Find ("Home").GetComponent<Image> ();

		leaderboardObject = GameObject.Find ("Leaderboard");
		leaderboardButton = leaderboardObject.GetComponent<Image> ();

		creditsObject = GameObject.Find ("Credits");
		creditsButton = creditsObject.GetComponent<Image> ();
		creditsReturn = GameObject.Find ("Credits Return");

		creditsText = GameObject.Find ("Credits Text");

		leftArrow = GameObject.Find ("Arrow Left").GetComponent<Image> ();
		rightArrow = GameObject.Find ("Arrow Right").GetComponent<Image> ();
		background = GameObject.Find ("Background").GetComponent<Image> ();

		scoreAnim = textScore.GetComponent<Animator> ();

		newHighScore = GameObject.Find ("New High Score");

		ding = Resources.Load ("Audio/Ding Sound Effect") as AudioClip;

		// LoadContent writes to the buttons and background found above, so it must run after them.
		LoadContent ();

		// A missing "Sound" key counts as sound on; only a stored 0 starts muted.
		if (PlayerPrefs.HasKey ("Sound")) {
			if (PlayerPrefs.GetInt ("Sound") == 0) {
				AudioListener.pause = true;
				soundButton.sprite = muteSprite;
			} 
			else {
				AudioListener.pause = false;
				soundButton.sprite = soundSprite;
			}
		} 
		else {
			AudioListener.pause = false;
			soundButton.sprite = soundSprite;
		}

		// Play Games is initialized with a default configuration and activated before
		// Authenticate, whose result is only logged by SignInCallback.
		PlayGamesPlatform.InitializeInstance (new PlayGamesClientConfiguration.Builder().Build());
		PlayGamesPlatform.Activate ();
		PlayGamesPlatform.Instance.Authenticate (SignInCallback);

		Menu ();
	}

	public static void SubUpdate()
	{
		// Forwards to BubbleSpawner on every frame in which a round is running and the spawner's
		// speedUp flag is set.
		if (!menu && BubbleSpawner.speedUp) {
			SpeedUp ();
		}
	}

	public static void ScorePoints()
	{
		if (!gameOver) {
			m_score++;
			textScore.text = m_score.ToString ();
			// Plays the ding at each multiple of 100, e.g. on the 100th and 200th point.
			if (m_score % 100 == 0) {
				AudioSource.PlayClipAtPoint(ding, Vector2.zero);
			}
		}
	}

	public static void OnBottom()
	{
		if (!gameOver) {
			xMarks++;
			// Play starts the count at 1. The first miss makes it 2 and pops the heart at child 2,
			// the second makes it 3 and pops child 1, and the third makes it 4, pops child 0 and
			// ends the round. X Marks therefore needs at least three children.
			switch (xMarks) {
			case 2:
				GameObject.Instantiate (heartPop, xMarksObject.transform.GetChild (2).position, xMarksObject.transform.GetChild (2).rotation);
				xMarksAnim.SetInteger ("Marks", xMarks);
				break;
			case 3:
				GameObject.Instantiate (heartPop, xMarksObject.transform.GetChild (1).position, xMarksObject.transform.GetChild (1).rotation);
				xMarksAnim.SetInteger ("Marks", xMarks);
				break;
			case 4:
				GameObject.Instantiate (heartPop, xMarksObject.transform.GetChild (0).position, xMarksObject.transform.GetChild (0).rotation);
				// The animator is not given 4 here because GameOver sets the count back to 0.
				GameOver ();
				break;
			default:
				break;
			}
		}
	}

	public static void Play()
	{
		menu = false;
		GameObject.Instantiate (popParticle, playButton.transform.position, playButton.transform.rotation);
		playButton.SetActive (false);
		sound.SetActive (false);

		scoreObject.SetActive (true);
		highScore.SetActive (false);
		lifetime.SetActive (false);
		leaderboardObject.SetActive (false);
		creditsObject.SetActive (false);

		slidingAnim.SetInteger ("State", 1);

		// A round starts at 1 so that the first miss lands on case 2 in OnBottom.
		xMarks = 1;
		xMarksAnim.SetInteger ("Marks", xMarks);

		Reset ();
	}

	public static void Menu()
	{
		// The labels keep their scene text until these keys have been saved.
		if (PlayerPrefs.HasKey("High Score"))
		{
			highScore.GetComponent<Text> ().text = "High score: " + PlayerPrefs.GetInt ("High Score").ToString ();
		}
		if (PlayerPrefs.HasKey("Lifetime Pops"))
		{
			lifetime.GetComponent<Text> ().text = "Lifetime pops: " + PlayerPrefs.GetInt ("Lifetime Pops").ToString ();
		}
		highScore.SetActive (true);
		lifetime.SetActive (true);

		menu = true;
		playButton.SetActive (true);
		sound.SetActive (true);
		scoreObject.SetActive (false);

		title.SetActive (true);
		leaderboardObject.SetActive (true);
		creditsObject.SetActive (true);
		creditsReturn.SetActive (false);
		creditsText.SetActive (false);

		slidingAnim.SetInteger ("State", 0);

		xMarks = 0;
		xMarksAnim.SetInteger ("Marks", xMarks);

		Reset ();
	}

	static void SpeedUp()
	{
		BubbleSpawner.SpeedUp ();
	}

	static void Reset()
	{
		// Restores the spawner to rate 1 with no speed-up and iterator 0, clears the score, then
		// destroys every object tagged "Bubble".
		gameOver = false;
		newHighScore.SetActive (false);
		scoreAnim.SetBool ("Gameover", false);
		BubbleSpawner.spawnRate = 1.0f;
		BubbleSpawner.speedUp = false;
		BubbleSpawner.bubbleIterator = 0;
		m_score = 0;
		textScore.text = m_score.ToString ();

		GameObject[] bubbles = GameObject.FindGameObjectsWithTag ("Bubble");

		foreach (GameObject bubble in bubbles) {
			GameObject.Destroy(bubble);
		}
	}

	static void GameOver()
	{
		// "Games Played" cycles through 1, 2 and 3. The first game stores 1, a count of 2 shows an
		// ad, 3 shows none, and 4 is stored back as 1 without an ad. After the first game, one
		// game in three shows an ad.
		if (PlayerPrefs.HasKey ("Games Played")) {
			PlayerPrefs.SetInt ("Games Played", PlayerPrefs.GetInt ("Games Played") + 1);
			if (PlayerPrefs.GetInt ("Games Played") == 4) {
				PlayerPrefs.SetInt ("Games Played", 1);
			}
			else if (PlayerPrefs.GetInt ("Games Played") % 2 == 0) {
				Advertisement.Show ();
			}
		} else {
			PlayerPrefs.SetInt ("Games Played", 1);
		}
		gameOver = true;
		slidingAnim.SetInteger ("State", 2);
		scoreAnim.SetBool ("Gameover", true);

		title.SetActive (false);
		xMarks = 0;
		xMarksAnim.SetInteger ("Marks", xMarks);

		// Without a saved high score this is the first finished game, so its score becomes both
		// the high score and the lifetime total.
		if (PlayerPrefs.HasKey ("High Score")) {
	
			// Each finished game adds its score to the lifetime total, e.g. 120 saved plus 35
			// scored gives 155.
			PlayerPrefs.SetInt ("Lifetime Pops", PlayerPrefs.GetInt ("Lifetime Pops") + m_score );

			// Only a strictly higher score replaces the record and shows the New High Score
			// banner.
			if (m_score > PlayerPrefs.GetInt ("High Score")) {
				PlayerPrefs.SetInt ("High Score", m_score);

				newHighScore.SetActive (true);

				if (PlayerPrefs.HasKey ("High Score")) {
					highScore.GetComponent<Text> ().text = "High score: " + PlayerPrefs.GetInt ("High Score").ToString ();
				}

				UpdateLeaderboards (true);
			}
		} else {
			PlayerPrefs.SetInt ("High Score", m_score);
			PlayerPrefs.SetInt ("Lifetime Pops", m_score);
			newHighScore.SetActive (true);

			if (PlayerPrefs.HasKey ("High Score")) {
				highScore.GetComponent<Text> ().text = "High score: " + PlayerPrefs.GetInt ("High Score").ToString ();
			}

			UpdateLeaderboards (true);
		}

		highScore.SetActive (true);
		// Reports the round score and the lifetime total whether or not a record was set.
		UpdateLeaderboards (true);
	}

	public static void Sound()
	{
		// Flips the stored setting and mutes by pausing AudioListener. With no key yet, sound
		// counts as on, so the first toggle mutes.
		if (PlayerPrefs.HasKey("Sound")) {
			if (PlayerPrefs.GetInt ("Sound") == 1) {

				PlayerPrefs.SetInt ("Sound", 0);
				AudioListener.pause = true;
				soundButton.sprite = muteSprite;

			} else {
					
				PlayerPrefs.SetInt ("Sound", 1);
				AudioListener.pause = false;
				soundButton.sprite = soundSprite;
			}
		}
			else {
				PlayerPrefs.SetInt ("Sound", 0);
				AudioListener.pause = true;
				soundButton.sprite = muteSprite;
			}
		}

	public static void LoadContent()
	{
		// With no saved theme, 0 is stored and the method calls itself once, and that call takes
		// this branch.
		if (PlayerPrefs.HasKey("Theme"))
		{
			Sprite[] setSprites;

			// A stored 0 loads blue, 1 green and 2 red; any other value falls back to blue.
			switch (PlayerPrefs.GetInt ("Theme"))
			{
				case 0 :
					setSprites = Resources.LoadAll<Sprite>("Graphics/newBlue");
					break;
				case 1 :
					setSprites = Resources.LoadAll<Sprite>("Graphics/newGreen");
					break;
				case 2 :
					setSprites = Resources.LoadAll<Sprite>("Graphics/newRed");
					break;
				default :
					setSprites = Resources.LoadAll<Sprite>("Graphics/newBlue");
					break;
			}

			// The first eight sprites of the sheet are assigned by index, with index 1 shared by
			// the credits return and replay buttons. A sheet with fewer sprites throws here.
			playButton.GetComponent<Image>().sprite = setSprites [0];
			creditsReturn.GetComponent<Image>().sprite = setSprites[1];
			replayButton.sprite = setSprites[1];
			homeButton.sprite = setSprites[2];
			leftArrow.sprite = setSprites[3];
			rightArrow.sprite = setSprites[4];
			background.sprite = setSprites[5];
			leaderboardButton.sprite = setSprites[6];
			creditsButton.sprite = setSprites[7];
		}
		else
		{
			PlayerPrefs.SetInt ("Theme", 0);
			LoadContent ();
		}
	}

	public static void Credits()
	{
		// Each call flips isCredits. The first call slides the panel and shows the credits text;
		// the next call restores the menu layout without calling Reset.
		if (!isCredits) {
			isCredits = true;
			slidingAnim.SetInteger ("State", 1);

			playButton.SetActive (false);
			sound.SetActive (false);

			highScore.SetActive (false);
			lifetime.SetActive (false);
			leaderboardObject.SetActive (false);
			creditsObject.SetActive (false);

			creditsReturn.SetActive (true);
			creditsText.SetActive (true);
		}
		else {
			isCredits = false;
			slidingAnim.SetInteger ("State", 0);

			highScore.SetActive (true);
			lifetime.SetActive (true);

			menu = true;
			playButton.SetActive (true);
			sound.SetActive (true);
			scoreObject.SetActive (false);

			title.SetActive (true);
			leaderboardObject.SetActive (true);
			creditsObject.SetActive (true);
			creditsReturn.SetActive (false);
			creditsText.SetActive (false);
		}
	} 
		
	/// <summary>
	/// Only logs the outcome; UpdateLeaderboards checks Social.localUser.authenticated itself
	/// before reporting.
	/// </summary>
	public static void SignInCallback(bool success) {
		if (success) {
			Debug.Log("Signed in!");
		} else {
			Debug.Log("Sign-in failed...");
		}
	}

	public static void OnShowLeaderboard ()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI ();
	}

	public static void UpdateLeaderboards(bool score)
	{
		// Nothing is sent unless the Social local user is authenticated, and the callbacks only
		// log success or failure.
		if (Social.localUser.authenticated) {
			// The flag decides whether the round score goes to the score leaderboard; the lifetime
			// total is sent in either case.
			if (score)
			{
				Social.ReportScore (m_score, GPGSIds.leaderboard_score, success => {
					if (success) {
						Debug.Log ("Update Score Success");
					}
					else {
						Debug.Log ("Update Score Fail");
					}
				});
			}
			Social.ReportScore (PlayerPrefs.GetInt("Lifetime Pops"), GPGSIds.leaderboard_total_pops, success => {
				if (success) {
					Debug.Log("Update Pops Success");
				}
				else {
					Debug.Log ("Update Pops Fail");
				}
			});
		}
	}
		
}
