/*
 * Tests drive the game as text commands: each one points Engine at its own temporary preferences
 * file, rebuilds the scene with Open, then sends "press", "wait" and "tap" lines through
 * Program.Do. Results are read back from scene objects, PlayerPrefs, static GameManager and
 * BubbleSpawner fields, and the captured console output. Because that state is static, Open clears
 * it before every build. The output writer lives for the whole test, so a second Open keeps what
 * the first one printed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test loads the scene as the start builds it, with its own preferences file, and plays
/// through the start's commands.
/// </summary>
public class GameTests : IDisposable
{
	/// <summary>
	/// Console output after Open goes here; Count searches it, and it is never emptied, so counts
	/// cover everything printed during the test.
	/// </summary>
	StringWriter output = new StringWriter ();
	/// <summary>
	/// A GUID file name gives each test a separate preferences file in the temp folder, deleted
	/// again in Dispose.
	/// </summary>
	string prefs = Path.Combine (Path.GetTempPath (), Guid.NewGuid () + ".prefs");

	public GameTests()
	{
		// Set here, not in Open, so that tests calling PlayerPrefs.SetInt before their first Open
		// already write to this test's file.
		Engine.prefsFile = prefs;
		Engine.Clear ();
	}

	public void Dispose()
	{
		File.Delete (prefs);
	}

	void Open()
	{
		Engine.Clear ();
		// The speed-up flag is static and would otherwise carry over from an earlier round or
		// test.
		BubbleSpawner.speedUp = false;
		// Redirected before Build so that messages printed while the scene starts are counted too.
		Console.SetOut (output);
		Program.Build ();
	}

	static void Do(params string[] lines)
	{
		foreach (string line in lines) {
			Program.Do (line);
		}
	}

	static void WaitUntil(Func<bool> condition, float seconds)
	{
		// Polls in 0.1-second game waits until the condition holds or the budget runs out; with
		// seconds = 5 that is about fifty waits. The assert after the loop turns a timeout into a
		// test failure.
		for (float waited = 0; !condition () && waited < seconds; waited += 0.1f) {
			Do ("wait 0.1");
		}
		Assert.True (condition ());
	}

	static List<GameObject> Bubbles()
	{
		return GameObject.FindGameObjectsWithTag ("Bubble").ToList ();
	}

	static void Tap(GameObject target)
	{
		// The tap command takes screen pixels, so the bubble's world position is projected through
		// the main camera and rounded to whole pixels.
		Vector3 pixel = Camera.main.WorldToScreenPoint (target.transform.position);
		Do ("tap " + Math.Round (pixel.x) + " " + Math.Round (pixel.y));
	}

	static GameObject Spawn(int kind, float x, float y, float angle = 0)
	{
		// The kind indexes the spawner's bubble prefab array. The tests below rely on index 1
		// needing two taps, index 2 scoring on every tap, and index 3 costing a heart.
		Transform prefab = GameObject.Find ("Game Manager").GetComponent<BubbleSpawner> ().bubbles [kind];
		return UnityEngine.Object.Instantiate (prefab, new Vector3 (x, y, 0), Quaternion.Euler (new Vector3 (0, 0, angle))).gameObject;
	}

	static string Text(string name)
	{
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	static int Marks()
	{
		// The tests expect 0 in the menu and 1 at the start of a round, with one more for each
		// heart lost.
		return GameObject.Find ("X Marks").GetComponent<Animator> ().GetInteger ("Marks");
	}

	static int Sliding()
	{
		// The tests expect 0 for the menu, 1 during a round and 2 after game over.
		return GameObject.Find ("Sliding").GetComponent<Animator> ().GetInteger ("State");
	}

	static string Sprite(string name)
	{
		return GameObject.Find (name).GetComponent<Image> ().sprite.name;
	}

	int Count(string printed)
	{
		// Counts lines that contain the text, not the number of times it occurs.
		return output.ToString ().Split ('\n').Count (l => l.Contains (printed));
	}

	// Plays a round from the menu: pops the first bubbles that come into view, then lets three go.
	static void PlayRound(string button, int pops)
	{
		Do ("press " + button);
		for (int i = 0; i < pops; i++) {
			// Each pop waits up to five seconds for a bubble below y = 3, then taps the first such
			// bubble.
			WaitUntil (() => Bubbles ().Any (b => b.transform.position.y < 3), 5);
			Tap (Bubbles ().First (b => b.transform.position.y < 3));
		}
		// With no further taps, the following bubbles fall through and the round ends on misses.
		WaitUntil (() => GameManager.gameOver, 10);
	}

	[Fact]
	public void OpeningShowsStoredTotalsSignsInAndHidesTheSplash()
	{
		PlayerPrefs.SetInt ("High Score", 7);
		PlayerPrefs.SetInt ("Lifetime Pops", 30);
		Open ();
		Assert.Equal ("High score: 7", Text ("High"));
		Assert.Equal ("Lifetime pops: 30", Text ("Lifetime"));
		Assert.True (Social.localUser.authenticated);
		Image splash = GameObject.Find ("Splash").GetComponent<Image> ();
		// The splash must still be shown at 1.9 seconds and gone by 2.1.
		Do ("wait 1.9");
		Assert.True (splash.enabled);
		Do ("wait 0.2");
		Assert.False (splash.enabled);
	}

	[Fact]
	public void MenuBubblesFallAndCostNoHeartAtTheBottom()
	{
		Open ();
		WaitUntil (() => Bubbles ().Any (), 1);
		GameObject first = Bubbles () [0];
		float y = first.transform.position.y;
		Do ("wait 0.5");
		// The bubble must drop more than two units in half a second.
		Assert.True (first.transform.position.y < y - 2);
		// Two misses of a kind would show a heart lost.
		GameObject[] low = { Spawn (0, -2, -5.5f), Spawn (0, -0.7f, -5.5f), Spawn (1, 0.7f, -5.5f), Spawn (1, 2, -5.5f) };
		Do ("wait 0.5");
		// Bubbles placed at y = -5.5 must be removed within half a second, yet leave no mark and
		// no heart-pop effect.
		Assert.Empty (low.Intersect (Bubbles ()));
		Assert.Equal (0, Marks ());
		Assert.Null (GameObject.Find ("Heart Pop(Clone)"));
	}

	[Fact]
	public void RoundStartsAtZeroWithFourPointBubblesAndSpeedsUpAfterTenSeconds()
	{
		Open ();
		Do ("press Play");
		Assert.Equal ("0", Text ("Score Text"));
		Assert.Equal (1, Marks ());
		List<GameObject> spawned = new List<GameObject> ();
		// 45 waits of 0.1 s cover 4.5 seconds, and bubbles are recorded in the order they first
		// appear.
		for (int i = 0; i < 45; i++) {
			Do ("wait 0.1");
			spawned.AddRange (Bubbles ().Except (spawned));
		}
		Assert.True (spawned.Count >= 4);
		Assert.All (spawned.Take (4), b => Assert.IsType<SingleBubble> (b.GetComponent<Bubble> ()));
		// 4.5 + 5.4 = 9.9 seconds, still under ten, so the rate is unchanged; another 0.2 brings
		// it to 10.1 and the faster rate.
		Do ("wait 5.4");
		Assert.Equal (1f, BubbleSpawner.spawnRate);
		Do ("wait 0.2");
		Assert.Equal (1.5f, BubbleSpawner.spawnRate);
	}

	[Fact]
	public void TappedPointBubbleScoresOneAndIsGone()
	{
		Open ();
		Do ("press Play");
		WaitUntil (() => Bubbles ().Any (b => b.transform.position.y < 3), 5);
		GameObject bubble = Bubbles () [0];
		Tap (bubble);
		Assert.Equal ("1", Text ("Score Text"));
		Assert.DoesNotContain (bubble, Bubbles ());
	}

	[Fact]
	public void ThreeMissesEndTheRound()
	{
		Open ();
		Do ("press Play");
		List<GameObject> seen = new List<GameObject> ();
		int missed = 0;
		for (int i = 0; i < 100 && !GameManager.gameOver; i++) {
			// While the round runs, the marks value stays one above the number of bubbles that
			// have gone.
			Assert.Equal (missed + 1, Marks ());
			Do ("wait 0.1");
			// A miss is any bubble seen earlier that is no longer present; no taps happen, so none
			// are popped.
			missed = seen.Count (b => !Bubbles ().Contains (b));
			seen.AddRange (Bubbles ().Except (seen));
		}
		Assert.True (GameManager.gameOver);
		Assert.Equal (3, missed);
		Assert.Equal (2, Sliding ());
	}

	[Fact]
	public void GameOverStoresTotalsShowsNewHighScoreAndReportsBoth()
	{
		Open ();
		PlayRound ("Play", 1);
		Assert.Equal (1, PlayerPrefs.GetInt ("High Score"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Lifetime Pops"));
		Assert.NotNull (GameObject.Find ("New High Score"));
		Assert.Equal ("High score: 1", Text ("High"));
		Assert.True (Count ("Update Score Success") > 0);
		Assert.True (Count ("Update Pops Success") > 0);
		// Rebuilding reads the totals back from the preferences file, which proves they were
		// stored.
		Open ();
		Assert.Equal ("Lifetime pops: 1", Text ("Lifetime"));
	}

	[Fact]
	public void SoundPressMutesAndTheNextStartOpensMuted()
	{
		Open ();
		Do ("press Sound");
		Assert.True (AudioListener.pause);
		Assert.Equal (0, PlayerPrefs.GetInt ("Sound"));
		Assert.Equal ("Sound_1", Sprite ("Sound"));
		Open ();
		Assert.True (AudioListener.pause);
		Assert.Equal ("Sound_1", Sprite ("Sound"));
		Do ("press Sound");
		Assert.False (AudioListener.pause);
		Assert.Equal ("Sound_0", Sprite ("Sound"));
	}

	[Fact]
	public void ArrowsChangeTheStoredThemeAndTheSprites()
	{
		Open ();
		Do ("press Arrow Right");
		Assert.Equal (1, PlayerPrefs.GetInt ("Theme"));
		Assert.Equal ("newGreen_0", Sprite ("Play"));
		Assert.Equal ("newGreen_5", Sprite ("Background"));
		Do ("press Arrow Left");
		Assert.Equal (0, PlayerPrefs.GetInt ("Theme"));
		Assert.Equal ("newBlue_0", Sprite ("Play"));
	}

	[Fact]
	public void CreditsOpenAndTheSecondPressBringsTheMenuBack()
	{
		Open ();
		Do ("press Credits");
		Assert.NotNull (GameObject.Find ("Credits Text"));
		Assert.Null (GameObject.Find ("Play"));
		Do ("press Credits Return");
		Assert.Null (GameObject.Find ("Credits Text"));
		Assert.NotNull (GameObject.Find ("Play"));
		Assert.Equal (0, Sliding ());
	}

	[Fact]
	public void HomeAndReplayAfterGameOver()
	{
		Open ();
		PlayRound ("Play", 0);
		// Kept so the test can check that Home removes the bubbles left from the round.
		List<GameObject> round = Bubbles ();
		Do ("press Home");
		Assert.True (GameManager.menu);
		Assert.NotNull (GameObject.Find ("Play"));
		Assert.Equal (0, Sliding ());
		Assert.Empty (round.Intersect (Bubbles ()));
		PlayRound ("Play", 0);
		Do ("press Replay");
		Assert.False (GameManager.gameOver);
		Assert.False (GameManager.menu);
		Assert.Equal (1, Marks ());
		Assert.Equal (1, Sliding ());
	}

	[Fact]
	public void LeaderboardShowsEachLeaderboardsScore()
	{
		Open ();
		PlayRound ("Play", 1);
		Do ("press Home", "press Leaderboard");
		Assert.Equal (1, Count (GPGSIds.leaderboard_score + ": 1"));
		Assert.Equal (1, Count (GPGSIds.leaderboard_total_pops + ": 1"));
	}

	[Fact]
	public void PopEffectsAreGoneOneSecondAfterTheyAppear()
	{
		Open ();
		Do ("press Play");
		Assert.NotNull (GameObject.Find ("Pop Blue(Clone)"));
		Do ("wait 0.9");
		Assert.NotNull (GameObject.Find ("Pop Blue(Clone)"));
		Do ("wait 0.2");
		Assert.Null (GameObject.Find ("Pop Blue(Clone)"));
	}

	// The rules that the jobs rest on.

	[Fact]
	public void DoubleBubbleNeedsTwoTapsScoresOnBothFloatsUpAndChangesSprite()
	{
		Open ();
		Do ("press Play");
		GameObject bubble = Spawn (1, 0, 0);
		Tap (bubble);
		Assert.Equal ("1", Text ("Score Text"));
		Assert.Contains (bubble, Bubbles ());
		// The first tap scores, keeps the bubble and swaps in the tapped sprite.
		Assert.Equal ("x2 Bubble Tapped", bubble.GetComponent<SpriteRenderer> ().sprite.name);
		Do ("wait 0.1");
		// Spawned at y = 0, the bubble has to rise above 0.5 within 0.1 s of the first tap.
		Assert.True (bubble.transform.position.y > 0.5f);
		Tap (bubble);
		Assert.Equal ("2", Text ("Score Text"));
		Assert.DoesNotContain (bubble, Bubbles ());
	}

	[Fact]
	public void GoldBubbleScoresOnEveryTapStaysAndCostsNothingAtTheBottom()
	{
		Open ();
		Do ("press Play");
		GameObject bubble = Spawn (2, 0, 0);
		Tap (bubble);
		Tap (bubble);
		Tap (bubble);
		Assert.Equal ("3", Text ("Score Text"));
		Assert.Contains (bubble, Bubbles ());
		// The untapped-out gold bubble falls away within 1.5 seconds while the marks stay at the
		// round's starting 1.
		Do ("wait 1.5");
		Assert.DoesNotContain (bubble, Bubbles ());
		Assert.Equal (1, Marks ());
	}

	[Fact]
	public void BlackBubbleCostsAHeartInARoundAndNothingInTheMenu()
	{
		Open ();
		// Tapped before Play, black bubbles disappear without changing the marks from 0.
		GameObject[] menu = { Spawn (3, -1, 0), Spawn (3, 1, 0) };
		Tap (menu [0]);
		Tap (menu [1]);
		Assert.Empty (menu.Intersect (Bubbles ()));
		Assert.Equal (0, Marks ());
		Do ("press Play");
		GameObject bubble = Spawn (3, 0, 0);
		Tap (bubble);
		Assert.Equal (2, Marks ());
		Assert.DoesNotContain (bubble, Bubbles ());
	}

	[Fact]
	public void DingPlaysAtOneHundredPoints()
	{
		Open ();
		Do ("press Play");
		GameObject bubble = Spawn (2, 0, 0);
		// 99 taps on a gold bubble give 99 points, so the ding must not have played yet; the
		// hundredth tap plays it once.
		for (int i = 0; i < 99; i++) {
			Tap (bubble);
		}
		Assert.Equal (0, Count ("Sound: Ding Sound Effect"));
		Tap (bubble);
		Assert.Equal (1, Count ("Sound: Ding Sound Effect"));
	}

	[Fact]
	public void AdShowsOnTheSecondOfEveryThreeFinishedRounds()
	{
		Open ();
		List<int> ads = new List<int> ();
		// The counts are running totals after each round: 0, 1, 1, 1, 2 means ads after the second
		// and fifth finished rounds.
		for (int round = 0; round < 5; round++) {
			PlayRound (round == 0 ? "Play" : "Replay", 0);
			ads.Add (Count ("Ad shown"));
		}
		Assert.Equal (new[] { 0, 1, 1, 1, 2 }, ads);
	}

	[Fact]
	public void NewHighScoreShowsOnlyOnANewBest()
	{
		// A stored best of 5 is not beaten by a one-pop round, while lifetime pops still grow from
		// 10 to 11.
		PlayerPrefs.SetInt ("High Score", 5);
		PlayerPrefs.SetInt ("Lifetime Pops", 10);
		Open ();
		PlayRound ("Play", 1);
		Assert.Null (GameObject.Find ("New High Score"));
		Assert.Equal (5, PlayerPrefs.GetInt ("High Score"));
		Assert.Equal (11, PlayerPrefs.GetInt ("Lifetime Pops"));
	}

	[Fact]
	public void ThemeWrapsFromBlueLeftToRedAndFromRedRightToBlue()
	{
		Open ();
		// Left from theme 0 (blue sprites) wraps to 2 (red), and right from 2 wraps back to 0.
		Do ("press Arrow Left");
		Assert.Equal (2, PlayerPrefs.GetInt ("Theme"));
		Assert.Equal ("newRed_0", Sprite ("Play"));
		Do ("press Arrow Right");
		Assert.Equal (0, PlayerPrefs.GetInt ("Theme"));
		Assert.Equal ("newBlue_0", Sprite ("Play"));
	}

	[Fact]
	public void ColliderOffsetFollowsTheFallAndMovesToXWhenTurnedAfterACollision()
	{
		Open ();
		// The bubble at x = -2 falls alone. The one at x = 2 is turned 90 degrees and has a third
		// bubble placed 0.5 above it, so the two touch.
		GameObject alone = Spawn (0, -2, 0);
		GameObject turned = Spawn (0, 2, 0, 90);
		Spawn (0, 2, 0.5f);
		Do ("wait 0.1");
		// The offset is minus the fall speed times 0.055, checked to three decimals; falling at -2
		// units per second gives 0.11.
		Assert.Equal (-alone.GetComponent<Rigidbody2D> ().velocity.y * 0.055f, alone.GetComponent<CircleCollider2D> ().offset.y, 3);
		Vector2 offset = turned.GetComponent<CircleCollider2D> ().offset;
		// For the turned bubble the same value lands on the offset's x, and y stays 0.
		Assert.Equal (-turned.GetComponent<Rigidbody2D> ().velocity.y * 0.055f, offset.x, 3);
		Assert.Equal (0, offset.y, 3);
	}
}
