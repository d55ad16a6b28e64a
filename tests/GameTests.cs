// One short test for each thing the player does, run on the example's scene by the engine stand-in's frame
// loop, with the rules each rests on beside it.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The frame loop is the engine's, one for the whole program, so the tests take turns with it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new GameTests for each test, so every test gets its own Scene and a cleared frame
/// loop. The constructor's frame runs OnEnable and Start before the test body.
/// </summary>
public class GameTests {
	Scene scene = new Scene();

	public GameTests() {
		FrameLoop.Frame();
	}

	/// <summary>
	/// These are read again on each use, because SetShape and Reset replace the player's particle
	/// system and its material.
	/// </summary>
	ParticleBuilder particles => scene.particles;
	Animator cards => scene.cards.Anim;
	ParticleSystem player => particles.Player_ParticleSystem;
	Material playerMaterial => player.GetComponent<Renderer>().sharedMaterial;
	float angle => scene.cards.transform.localEulerAngles.y;

	// Chooses what the screen shows of the target, as a player would.
	void MatchTarget() {
		ParticleSystem target = particles.game_ParticleSystem;
		Material material = target.GetComponent<Renderer>().sharedMaterial;
		// The target is an Instantiate copy named "shape(Clone)", so the suffix is cut to get the
		// name SetShape takes.
		particles.SetShape(target.gameObject.name.Replace("(Clone)", ""));
		// Tries choices 3, 2 and 1, stopping at the first whose rate equals the target's. The
		// shape must be set first, since the rate depends on it: a Line target at rate 30 stops at
		// choice 3.
		for (int i = 3; i > 0 && player.emissionRate != target.emissionRate; i--)
			particles.SetParticleCount(i);
		for (int i = 3; i > 0 && player.startSize != target.startSize; i--)
			particles.SetSize(i);
		particles.SetParticleShape(material.mainTexture.name);
		// IndexOf needs the target's colour to match a list entry field for field.
		particles.SetColor(particles.colors.IndexOf(material.color));
	}

	[Fact]
	public void RoundStartsWithLineDefaultsAndATargetFromTheLists() {
		Assert.Equal(("Line(Clone)", 5f, 0.25f), (player.gameObject.name, player.emissionRate, player.startSize));
		Assert.Equal(particles.Spawn_Point.position, player.transform.position);
		FrameLoop.Frame();
		Assert.Equal("30", scene.timer.text.text);
		// The target is drawn at random: enough rounds to see every shape.
		HashSet<string> shapes = new HashSet<string>();
		// Each new Scene clears the loop, so only the newest scene's behaviours get the frame that
		// picks its target.
		for (int round = 0; round < 100; round++) {
			Scene next = new Scene();
			FrameLoop.Frame();
			ParticleSystem target = next.particles.game_ParticleSystem;
			string shape = target.gameObject.name.Replace("(Clone)", "");
			shapes.Add(shape);
			// The targets sit higher than the spawn point by 2 for "o" and by 7 for "x".
			Assert.Equal(next.particles.Game_Particle_SpawnPoint.position + Vector3.up * (shape == "o" ? 2 : shape == "x" ? 7 : 0), target.transform.position);
			Assert.Contains(target.emissionRate, shape == "Line" ? new[] { 5f, 15f, 30f } : new[] { 25f, 80f, 120f });
			Assert.Contains(target.startSize, new[] { 0.25f, 0.4f, 0.55f });
			Material material = target.GetComponent<Renderer>().sharedMaterial;
			Assert.Contains(material.mainTexture, next.particles.PartacleTexures);
			Assert.Contains(material.color, next.particles.colors);
		}
		Assert.Equal(5, shapes.Count);
	}

	[Fact]
	public void StartButtonPlaysStartGame() {
		particles.StartGame();
		Assert.Equal("Start_Game", particles.Start_Game.state);
	}

	[Fact]
	public void ArrowsTurnTheRingOneStepAndWrapAtBothEnds() {
		// Right then right: after Wait(2) the ring stands at 72. Left from 0 wraps to 288, since
		// Transform keeps angles in [0, 360), and right from 288 lands on 360, read as 0.
		FrameLoop.Frame(KeyCode.RightArrow);
		Assert.Equal((1f, "Hide_1", true), (angle, cards.state, cards.GetBool("isRight")));
		FrameLoop.Frame(KeyCode.RightArrow);
		FrameLoop.Wait(2);
		Assert.Equal(72f, angle);
		FrameLoop.Frame(KeyCode.LeftArrow);
		Assert.Equal(("Hide_2", false), (cards.state, cards.GetBool("isRight")));
		FrameLoop.Wait(2);
		Assert.Equal(0f, angle);
		FrameLoop.Frame(KeyCode.LeftArrow);
		Assert.Equal("Hide_1", cards.state);
		FrameLoop.Wait(2);
		Assert.Equal(288f, angle);
		FrameLoop.Frame(KeyCode.RightArrow);
		FrameLoop.Wait(2);
		Assert.Equal(0f, angle);
	}

	[Fact]
	public void ShapeClonesTheNamedPrefabKeepingMaterialAndRecomputingRate() {
		particles.SetParticleCount(2);
		particles.SetParticleShape("star");
		Material material = playerMaterial;
		GameObject line = player.gameObject;
		particles.SetShape("o");
		// Destroy empties the old GameObject's component list, so GetComponent finds nothing.
		Assert.Null(line.GetComponent<ParticleSystem>());
		Assert.Equal(("o(Clone)", 80f), (player.gameObject.name, player.emissionRate));
		Assert.Equal(particles.Spawn_Point.position + Vector3.up * 2, player.transform.position);
		Assert.Same(material, playerMaterial);
		particles.SetShape("x");
		Assert.Equal(particles.Spawn_Point.position + Vector3.up * 7, player.transform.position);
		// A name that isn't one of the shapes leaves the player unchanged.
		particles.SetShape("square");
		Assert.Equal("x(Clone)", player.gameObject.name);
	}

	[Fact]
	public void CountIsLowerOnLineAndFiveOutsideTheChoices() {
		particles.SetParticleCount(3);
		Assert.Equal(30f, player.emissionRate);
		particles.SetShape("v");
		particles.SetParticleCount(1);
		Assert.Equal(25f, player.emissionRate);
		// A choice outside 1 to 3 gives rate 5, the same as Line's lowest.
		particles.SetParticleCount(4);
		Assert.Equal(5f, player.emissionRate);
	}

	[Fact]
	public void FirstTextureGivesThePlayerItsOwnMaterialThenChangesIt() {
		particles.SetParticleShape("swirl");
		Material material = playerMaterial;
		Assert.NotSame(particles.Particle_Material, material);
		Assert.NotSame(particles.Default_Particle_Material, material);
		Assert.Equal((player.startColor, "swirl"), (material.color, material.mainTexture.name));
		particles.SetParticleShape("dots");
		Assert.Same(material, playerMaterial);
		Assert.Equal("dots", material.mainTexture.name);
	}

	[Fact]
	public void ColourIsTheStartColourUntilThePlayerHasAMaterial() {
		// With no material of its own, the colour goes to startColor, and SetShape keeps it. After
		// a texture, colours go to the material only.
		particles.SetColor(2);
		particles.SetShape("o");
		Assert.Equal(particles.colors[2], player.startColor);
		particles.SetParticleShape("flower");
		Assert.Equal(particles.colors[2], playerMaterial.color);
		particles.SetColor(4);
		Assert.Equal((particles.colors[4], particles.colors[2]), (playerMaterial.color, player.startColor));
	}

	[Fact]
	public void SizeFollowsTheChoiceAndIsLargeOutsideIt() {
		particles.SetSize(3);
		Assert.Equal(0.55f, player.startSize);
		particles.SetSize(0);
		Assert.Equal(0.9f, player.startSize);
	}

	[Fact]
	public void MatchingTheTargetWinsAndStopsTheRing() {
		MatchTarget();
		// One frame after matching, Reset is set and the cards play Hide_1. Half a second later
		// won is set, and arrow keys no longer turn the ring.
		FrameLoop.Frame();
		Assert.Equal((true, "Hide_1"), (cards.GetBool("Reset"), cards.state));
		FrameLoop.Wait(0.5f);
		Assert.Equal((true, "Hide_InGame"), (cards.GetBool("won"), cards.state));
		FrameLoop.Frame(KeyCode.RightArrow);
		Assert.Equal(0f, angle);
	}

	[Fact]
	public void RoundIsLostOnceLevelTimeHasPassed() {
		// These two waits bracket the LevelTime of 30 seconds.
		FrameLoop.Wait(29.9f);
		Assert.False(cards.GetBool("Reset"));
		FrameLoop.Wait(0.2f);
		Assert.True(cards.GetBool("Reset"));
		FrameLoop.Wait(0.5f);
		Assert.Equal((false, "Hide_InGame"), (cards.GetBool("won"), cards.state));
	}

	[Fact]
	public void CountdownShowsSecondsLeftRoundedUpThenZero() {
		// At 10.5 s, 19.5 seconds are left, shown rounded up as 20. Past 30 s the text stays at 0.
		FrameLoop.Wait(10.5f);
		Assert.Equal("20", scene.timer.text.text);
		FrameLoop.Wait(25);
		Assert.Equal("0", scene.timer.text.text);
	}

	[Fact]
	public void TimerWithoutItsTextRemovesItself() {
		GameObject timer = new GameObject("Timer");
		timer.AddComponent<UpdateTime>().CD = scene.cards;
		FrameLoop.Frame();
		Assert.Null(timer.GetComponent<UpdateTime>());
	}

	[Fact]
	public void RestartBeginsANewRoundThatCanBeWon() {
		particles.SetShape("x");
		particles.SetSize(3);
		particles.SetParticleShape("star");
		Material lastMaterial = playerMaterial;
		// The ring is turned and the round lost first, so the restart has changed state to undo.
		FrameLoop.Frame(KeyCode.RightArrow);
		FrameLoop.Wait(31);
		ParticleSystem lastTarget = particles.game_ParticleSystem;
		scene.cards.Reset();
		particles.Reset();
		Assert.Equal(("Restart_Game", false, 0f, 1), (cards.state, cards.GetBool("Reset"), angle, scene.cards.pos));
		Assert.Equal(("Line(Clone)", 5f, 0.25f), (player.gameObject.name, player.emissionRate, player.startSize));
		Assert.Same(particles.Default_Particle_Material, playerMaterial);
		Assert.NotSame(lastTarget, particles.game_ParticleSystem);
		FrameLoop.Wait(1);
		Assert.Equal("30", scene.timer.text.text);
		MatchTarget();
		Assert.NotSame(lastMaterial, playerMaterial);
		FrameLoop.Wait(0.6f);
		Assert.True(cards.GetBool("won"));
		// Each restart draws from every shape, and turns the target as the round start does.
		HashSet<string> shapes = new HashSet<string>();
		// Reset alone draws a new target each time, so the loop needs no frames.
		for (int round = 0; round < 100; round++) {
			particles.Reset();
			shapes.Add(particles.game_ParticleSystem.gameObject.name);
			Assert.Equal(new Vector3(270, 0, 0), particles.game_ParticleSystem.transform.localEulerAngles);
		}
		Assert.Equal(5, shapes.Count);
	}

	[Fact]
	public void QuitEndsTheProgram() {
		TextWriter console = Console.Out;
		StringWriter screen = new StringWriter();
		// After quit, the loop ends before "right" is read, so no ring angle of 1 is printed.
		Console.SetIn(new StringReader("quit\nright\n"));
		Console.SetOut(screen);
		try {
			Program.Main();
		} finally {
			// Standard output goes back in finally, so a failing Main still leaves later output on
			// the console.
			Console.SetOut(console);
		}
		Assert.DoesNotContain("ring: 1", screen.ToString());
	}
}
