/*
 * Drives Mainscene through the stub engine's frame loop at 60 frames a second and checks it by
 * what reaches the console, where the stub sounds write "[sound]" lines and print writes its
 * messages. The constructor redirects Console, registers and loads the level, then runs 6 frames,
 * because LoadLevel only builds the level when the next frame begins. Run holds the given keys
 * down on every frame it runs, and RunUntil waits for a condition. Live starts the game and lets
 * it settle, so each test begins from a fresh level.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's level is static: these tests stand in one class, so that they run one at a time.
public class GameTests {
	/// <summary>
	/// Holds everything written through Console in a test, since output is set as Console's writer
	/// in the constructor.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	WaveGenerator manager => Mainscene.manager;
	string[] Lines => output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
	string[] Sounds => Lines.Where(l => l.StartsWith("[sound]")).ToArray();
	/// <summary>
	/// The brick prefab was taken out of the level by Mainscene.Prefab, so only spawned copies are
	/// counted here.
	/// </summary>
	static GameObject[] Bricks => GameObject.level.Where(g => g.GetComponent<BrickScript>() != null).ToArray();

	public GameTests() {
		Console.SetOut(output);
		Application.levels["Mainscene"] = Mainscene.Build;
		Application.LoadLevel("Mainscene");
		Run(0.1f);
	}

	static void Run(float seconds, params KeyCode[] keys) {
		// Rounding turns seconds into whole frames: 2.1 s gives 126 frames and 1/60 s exactly one.
		for(int frame = 0; frame < MathF.Round(seconds * 60); frame++){
			Application.RunFrame(1 / 60f, keys);
		}
	}

	// runs frames until done, and gives the seconds that took
	static float RunUntil(Func<bool> done, params KeyCode[] keys) {
		int frame = 0;
		// Capped at 6000 frames, which is 100 s of game time; the assert below fails if the
		// condition is still false by then.
		for(; frame < 6000 && !done(); frame++){
			Application.RunFrame(1 / 60f, keys);
		}
		Assert.True(done());
		// 120 frames, for example, give 2 s.
		return frame / 60f;
	}

	void Live() {
		manager.StartGame();
		// 66 frames after StartGame.
		Run(1.1f);
	}

	static GameObject Find(string name) => GameObject.level.Find(g => g.name == name);

	[Fact]
	public void IntroShowsSlidesAndShoutsThenTheGameGoesLive() {
		manager.GoToDisclaimer();
		Assert.True(manager.disclaimer.activeInHierarchy);
		Run(2.1f);
		Assert.True(manager.introSlides[0].activeInHierarchy);
		Run(2.1f);
		Assert.True(manager.introSlides[1].activeInHierarchy);
		Assert.False(manager.introSlides[0].activeInHierarchy);
		Run(8f);
		Assert.False(Mainscene.title.activeInHierarchy);
		Assert.Equal(new[] { "[sound] shout3", "[sound] shout15", "[sound] shout30", "[sound] Music starts" }, Sounds);
		Assert.False(manager.GetGameActive());
		Run(1f);
		Assert.True(manager.GetGameActive());
	}

	[Fact]
	public void SpacePumpsTheWaveThatSinksEverFaster() {
		Run(1, KeyCode.Space);
		// Sixty frames of Space with the game not yet started take the wave from height 1 to 3.
		Assert.Equal(3, manager.mainWave.localScale.y);
		Live();
		Run(1);
		float sunk = manager.mainWave.localScale.y;
		Assert.InRange(sunk, 1.5f, 2.9f);
		Run(90, KeyCode.Space);
		// checked before it is added, a press can take the wave past 11
		Assert.InRange(manager.mainWave.localScale.y, 11.2f, 14);
		Assert.Contains("maxSpeed", Lines);
		Assert.InRange(manager.GetGameSpeed(), 18, 19);
		var prez = manager.mrPrez.transform.position;
		// Mr Prez is expected 3 units right of prezPosition, at its height.
		Assert.Equal(manager.prezPosition.position.x + 3, prez.x);
		Assert.Equal(manager.prezPosition.position.y, prez.y);
	}

	[Fact]
	public void ShoutsComeAtMostOnceInTwoSeconds() {
		Live();
		Run(9, KeyCode.Space);
		Assert.InRange(Sounds.Count(s => s.StartsWith("[sound] shout")), 3, 4);
	}

	[Fact]
	public void BricksFlyInWhileTheGameIsLive() {
		Run(5);
		Assert.Empty(Bricks);
		Live();
		Assert.InRange(RunUntil(() => Bricks.Length > 0, KeyCode.Space), 1.8f, 4);
		var brick = Bricks[0].GetComponent<BrickScript>();
		Assert.Same(manager, brick.manager);
		Assert.Equal(manager.GetGameSpeed(), brick.gameSpeed);
		// Bricks appear at x 18; 60 frames later one is 3 units further left.
		Assert.Equal(18, brick.transform.position.x);
		Assert.InRange(brick.transform.position.y, 4, 9);
		Run(1, KeyCode.Space);
		Assert.Equal(15, brick.transform.position.x, 2);
		// With gameSpeed 6 the next second carries it 6 units, from 15 to 9.
		brick.gameSpeed = 6;
		Run(1, KeyCode.Space);
		Assert.Equal(9, brick.transform.position.x, 2);
	}

	[Fact]
	public void CaughtBricksScoreAndMissedOnesAnger() {
		Live();
		RunUntil(() => Bricks.Length > 0, KeyCode.Space);
		var brick = Bricks[0];
		// Putting the brick on Mr Prez is a catch: one frame later it is gone, a Sparkle exists
		// and the smile replaces the idle pose, which comes back within 0.55 s.
		brick.transform.position = manager.mrPrez.transform.position;
		Run(1 / 60f);
		Assert.DoesNotContain(brick, GameObject.level);
		Assert.NotNull(Find("Sparkle"));
		Assert.True(manager.prezAnimStates[1].activeSelf);
		Assert.False(manager.prezAnimStates[0].activeSelf);
		Run(0.55f, KeyCode.Space);
		Assert.True(manager.prezAnimStates[0].activeSelf);
		Assert.False(manager.prezAnimStates[1].activeSelf);
		RunUntil(() => Bricks.Length > 0, KeyCode.Space);
		brick = Bricks[0];
		// A brick at (-1.5, 20) is expected to be removed as missed, with an angry shout as the
		// last sound.
		brick.transform.position = new Vector3(-1.5f, 20, 0);
		Run(1 / 60f);
		Assert.DoesNotContain(brick, GameObject.level);
		Assert.StartsWith("[sound] angry", Sounds.Last());
		RunUntil(() => Lines.Contains("activate endscreen"));
		// Sparkle objects in the level are taken as the score, which must be the line printed just
		// before "activate endscreen".
		var points = GameObject.level.Count(g => g.name == "Sparkle");
		Assert.Equal(points.ToString(), Lines[Array.IndexOf(Lines, "activate endscreen") - 1]);
	}

	[Fact]
	public void TheBackgroundScrollsAndWrapsAround() {
		var strip = Find("Background1").transform;
		var buddy = Find("Background2").transform;
		Live();
		float x = strip.position.x;
		Run(1);
		// The strip moves 1.5 units in a second and its buddy stays 20 ahead.
		Assert.Equal(x - 1.5f, strip.position.x, 2);
		Assert.Equal(x + 20 - 1.5f, buddy.position.x, 2);
		// Both just past endX of -20, so one frame later each is put back at x 20.
		strip.position = new Vector3(-20.1f, 5, 0);
		buddy.position = new Vector3(-20.1f, 5, 0);
		Run(1 / 60f);
		Assert.Equal(20, strip.position.x);
		Assert.Equal(20, buddy.position.x);
	}

	[Fact]
	public void TheGameEndsWhenTheWaveIsGone() {
		Live();
		RunUntil(() => Lines.Contains("game over"));
		Assert.Equal("[sound] Music stops", Sounds.Last());
		Assert.True(manager.blackFade.gameObject.activeInHierarchy);
		Run(0.5f);
		Assert.InRange(manager.blackFade.color.a, 0.4f, 0.6f);
		Assert.False(manager.endings[5].activeSelf);
		Run(0.6f);
		// Score 0, as nothing was caught.
		Assert.Equal(new[] { "0", "activate endscreen" }, Lines.Skip(Array.IndexOf(Lines, "activate endscreen") - 1));
		Assert.False(manager.mainObjects.activeSelf);
		Assert.False(manager.blackFade.gameObject.activeInHierarchy);
		Assert.True(manager.endings[5].activeSelf);
		// After the end screen, 10 s of Space must print nothing and spawn no brick.
		var said = Lines.Length;
		Run(10, KeyCode.Space);
		Assert.Empty(Bricks);
		Assert.Equal(said, Lines.Length);
	}

	[Fact]
	public void EscapeOnTheEndScreenRestarts() {
		var first = manager;
		Live();
		// Escape while the game runs does not reload; the extra frame is where a reload would be
		// built.
		Run(1 / 60f, KeyCode.Escape);
		Run(1 / 60f);
		Assert.Same(first, manager);
		RunUntil(() => manager.endings[5].activeSelf);
		Run(1 / 60f, KeyCode.Escape);
		Run(1 / 60f);
		Assert.NotSame(first, manager);
		// The reload cleared the level, so the old manager's object is gone.
		Assert.DoesNotContain(first.gameObject, GameObject.level);
		Assert.True(Mainscene.title.activeInHierarchy);
		Assert.False(manager.GetGameActive());
	}
}
