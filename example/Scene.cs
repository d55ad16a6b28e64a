// The game's scene, set in code as the engine would load it; the start and the tests both build it here.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Scene {
	/// <summary>
	/// Program.Name prints the entry at the index where a colour sits in particles.colors, so this
	/// list must keep the same length and order as the list built below.
	/// </summary>
	public static readonly string[] ColorNames = { "red", "yellow", "green", "blue", "magenta" };

	public Cards_Rotation cards;
	public ParticleBuilder particles;
	public UpdateTime timer;

	public Scene() {
		// Clearing first drops the behaviours and coroutines of any earlier Scene and sets
		// Time.time back to 0. Without it, an older scene's components would still get Update each
		// frame.
		FrameLoop.Clear();
		Color white = new Color(1, 1, 1, 1);

		particles = new GameObject("Particles").AddComponent<ParticleBuilder>();
		particles.Spawn_Point = new GameObject("Spawn_Point").transform;
		particles.Spawn_Point.position = new Vector3(-3, 0, 0);
		particles.Game_Particle_SpawnPoint = new GameObject("Game_Particle_SpawnPoint").transform;
		particles.Game_Particle_SpawnPoint.position = new Vector3(3, 0, 0);
		particles.Start_Game = new GameObject("Start_Game").AddComponent<Animator>();
		// The two white materials are separate objects. The tests tell the player's material apart
		// from both by reference, and after a restart expect Default_Particle_Material again.
		particles.Particle_Material = new Material { name = "Particle_Material", color = white };
		particles.Default_Particle_Material = new Material { name = "Default_Particle_Material", color = white };
		// The shapes in SetShape's order, the textures in SetParticleShape's.
		particles.PartacleComponents = new List<ParticleSystem>();
		foreach (string shape in new[] { "Fountain", "Line", "o", "v", "x" }) {
			GameObject prefab = new GameObject(shape);
			// Every prefab's Renderer points at the one default material. Instantiate copies
			// components memberwise, so each clone shares that material until it is given one of
			// its own.
			prefab.AddComponent<Renderer>().sharedMaterial = particles.Default_Particle_Material;
			ParticleSystem system = prefab.AddComponent<ParticleSystem>();
			system.startColor = white;
			particles.PartacleComponents.Add(system);
		}
		particles.PartacleTexures = new List<Texture>();
		foreach (string texture in new[] { "dots", "flower", "square", "star", "swirl" })
			particles.PartacleTexures.Add(new Texture { name = texture });
		// Name finds these with List.IndexOf, which compares the four float fields exactly, so
		// only these exact values get a colour name.
		particles.colors = new List<Color> { new Color(1, 0, 0, 1), new Color(1, 1, 0, 1), new Color(0, 1, 0, 1), new Color(0, 0, 1, 1), new Color(1, 0, 1, 1) };

		GameObject ring = new GameObject("Cards");
		cards = ring.AddComponent<Cards_Rotation>();
		cards.Anim = ring.AddComponent<Animator>();
		cards.LevelTime = 30;
		cards.BasePoint = new GameObject("BasePoint");
		// SetParent only adds to BasePoint's child list, so BasePoint ends up with a childCount of
		// five.
		foreach (string card in new[] { "Shape", "Count", "Texture", "Colour", "Size" })
			new GameObject(card).transform.SetParent(cards.BasePoint.transform);
		cards.pb = particles;

		GameObject timerObject = new GameObject("Timer");
		timer = timerObject.AddComponent<UpdateTime>();
		timer.text = timerObject.AddComponent<Text>();
		// The timer reads the round's state from cards, and cards reaches the particles through
		// pb, so all three share one round.
		timer.CD = cards;
	}
}
