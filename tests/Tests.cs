/*
 * Drives the stub host through Program.Play with typed commands and checks what the game shows,
 * plays and stores on the menu (level 0), game (1) and end (2) scenes. Parallel runs are turned
 * off because Application, Input, Time, AudioSource and PlayerPrefs keep static state that every
 * test shares. Each test starts with Load, and Ring adds an extra copy of a generator prefab to
 * force a pass or a miss.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Tests
{
	static Player player => GameObject.Find ("Player").GetComponent<Player> ();

	/// <summary>
	/// Passes when every given line is on screen, in any order; other screen lines are allowed.
	/// </summary>
	static void Shows (params string[] lines) => Assert.Empty (lines.Except (Screen ()));

	static void Load (int level)
	{
		Application.levels = scenes;
		Application.LoadLevel (level);
		// The load happens at the end of the next frame, and Play then gives the new scene one
		// more frame so its Start has run; the zero tilt clears any acceleration left by an
		// earlier test.
		Play ("tilt 0 0");
		AudioSource.played.Clear ();
	}

	/// <summary>
	/// kind indexes Generator.circles, the prefabs GameScene builds from the MoveCircle.Direction
	/// values.
	/// </summary>
	static void Ring (int kind, float x, float y, float z) => Object.Instantiate (GameObject.Find ("Generator").GetComponent<Generator> ().circles[kind], new Vector3 (x, y, z), Quaternion.identity);

	[Fact]
	public void MenuShowsTheBestScore ()
	{
		PlayerPrefs.SetInt ("HighScore", 7);
		Load (0);
		Shows ("High score : 7");
	}

	[Fact]
	public void StartButtonStartsAGame ()
	{
		Load (0);
		Play ("start");
		Shows ("Score : 0", "70 km/h", "100 HP");
	}

	[Fact]
	public void BackKeyLeavesAGameThenQuits ()
	{
		Load (1);
		Play ("back");
		Assert.NotNull (GameObject.Find ("Menu"));
		Play ("back");
		Assert.True (Application.quit);
		// quit is static and would end the next test's command loop.
		Application.quit = false;
	}

	[Fact]
	public void PlayerFliesAndSteersWithinLimits ()
	{
		Load (1);
		float z = player.transform.position.z;
		Play ("wait 1");
		// wait 1 is 1 / 0.02 = 50 frames; at 70/180 per frame the player moves 50 * 70 / 180 ≈
		// 19.44 forward.
		Assert.Equal (z + 50 * 70 / 180f, player.transform.position.z, 0.001f);
		Assert.EndsWith (" FPS", GUI.labels.Single ());
		Play ("tilt 1 0");
		Play ("wait 3");
		// Three seconds of full right tilt stop at 50 degrees, and six of full left tilt stop at
		// 310, that is -50.
		Assert.Equal (50, player.transform.eulerAngles.y, 0.01f);
		Play ("tilt -1 0");
		Play ("wait 6");
		Assert.Equal (310, player.transform.eulerAngles.y, 0.01f);
		Play ("tilt 0 -1");
		Play ("wait 5");
		Assert.Equal (-11, player.transform.position.y);
		Assert.Equal (player.transform.position + new Vector3 (0, -20, 300), player.cloudSystem.position);
	}

	[Fact]
	public void RingsComeAheadAndTurnBackPastTen ()
	{
		Load (1);
		// The last word of each ring's line is its z, so the five starting rings sit at 50, 100,
		// …, 250.
		Assert.Equal (new[] { "50)", "100)", "150)", "200)", "250)" }, Screen ().Where (l => l.StartsWith ("Ring")).Select (l => l.Split (' ').Last ()));
		Ring (1, 3, 9.85f, 120);
		Ring (2, 9.85f, 4, 130);
		Play ("wait 0.1");
		Shows ("Ring Updown (3, 9.75, 120)", "Ring LeftRight (9.75, 4, 130)", "Line (3, 0, 120)", "Line (0, 4, 130)");
	}

	[Fact]
	public void PassingARingScores ()
	{
		Load (1);
		// A ring straight ahead at z 5 is reached within the second, raising score to 1 and speed
		// to 72.
		Ring (2, 0, 0, 5);
		Play ("wait 1");
		Shows ("Score : 1", "72 km/h", "100 HP", "sound of Player");
		Assert.DoesNotContain ("Line (0, 0, 5)", Screen ());
		Assert.Equal (72, player.cloudSystem.GetComponent<ParticleSystem> ().startSpeed);
	}

	[Fact]
	public void MissingARingCostsHp ()
	{
		Load (1);
		// A ring 10 units off on x and y is missed, costing 5 to 9 HP, which shows as a "-lost"
		// label.
		Ring (2, 10, 10, 17);
		Play ("wait 1");
		int lost = 100 - Player.hp;
		Assert.InRange (lost, 5, 9);
		Shows (Player.hp + " HP", "-" + lost, "sound of Hands");
		Assert.True (player.damage.anchoredPosition.y > 2);
		Assert.DoesNotContain ("Line (0, 10, 17)", Screen ());
	}

	[Theory]
	[InlineData (0, 1)]
	[InlineData (5, 5)]
	public void GameOverKeepsTheBestScore (int best, int stored)
	{
		PlayerPrefs.SetInt ("HighScore", best);
		Load (1);
		// The first ring is passed and the second missed, and at 5 HP that ends the game; a stored
		// best of 0 becomes 1, while 5 is kept.
		Ring (0, 0, 0, 5);
		Ring (0, 10, 10, 15);
		Player.hp = 5;
		Play ("wait 1");
		Shows ("Your passed through 1 rings !");
		Assert.Equal (stored, PlayerPrefs.GetInt ("HighScore", 0));
	}

	[Fact]
	public void EndScreenTakesATouchAfterOneSecond ()
	{
		Load (2);
		Play ("touch");
		// The first touch comes too early and is ignored; Play holds touchCount at 1 for one
		// command only.
		Play ("wait 1.1");
		Assert.NotNull (GameObject.Find ("EndGame"));
		Play ("touch");
		Assert.NotNull (GameObject.Find ("Menu"));
	}
}
