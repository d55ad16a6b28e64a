// The start: does the engine's part for the game's scene. It runs the first frame, then takes the player's
// commands from standard input, one a line, and after each prints what the screen shows.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	public static void Main() {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		bool quit = false;
		Application.quitting += () => quit = true;
		Scene scene = new Scene();
		FrameLoop.Frame();
		Show(scene);
		string line;
		while (!quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
			if (words.Length == 0)
				continue;
			try {
				if (!Run(scene, words[0], words.Length > 1 ? words[1] : "")) {
					Console.WriteLine("unknown command: " + line);
					continue;
				}
			} catch (Exception e) {
				// The engine's console shows what a script threw, and the game goes on.
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
			}
			if (!quit)
				Show(scene);
		}
	}

	static bool Run(Scene scene, string command, string argument) {
		ParticleBuilder particles = scene.particles;
		switch (command) {
		case "left":
			FrameLoop.Frame(KeyCode.LeftArrow);
			return true;
		case "right":
			FrameLoop.Frame(KeyCode.RightArrow);
			return true;
		case "wait":
			FrameLoop.Wait(float.Parse(argument));
			return true;
		case "quit":
			scene.cards.QuitGame();
			return true;
		case "shape":
			particles.SetShape(argument);
			break;
		case "count":
			particles.SetParticleCount(int.Parse(argument));
			break;
		case "texture":
			particles.SetParticleShape(argument);
			break;
		case "color":
			particles.SetColor(int.Parse(argument));
			break;
		case "size":
			particles.SetSize(int.Parse(argument));
			break;
		case "start":
			particles.StartGame();
			break;
		case "restart":
			// The restart button calls both.
			scene.cards.Reset();
			particles.Reset();
			break;
		default:
			return false;
		}
		// A click is taken within a frame, as a key is.
		FrameLoop.Frame();
		return true;
	}

	static void Show(Scene scene) {
		Animator cards = scene.cards.Anim;
		Console.WriteLine("countdown: " + scene.timer.text.text);
		Console.WriteLine("ring: " + scene.cards.transform.localEulerAngles.y + ", cards: " + cards.state + ", isRight " + cards.GetBool("isRight")
			+ ", Reset " + cards.GetBool("Reset") + ", won " + cards.GetBool("won") + "; start: " + scene.particles.Start_Game.state);
		Console.WriteLine("player: " + Effect(scene, scene.particles.Player_ParticleSystem));
		Console.WriteLine("target: " + Effect(scene, scene.particles.game_ParticleSystem));
	}

	static string Effect(Scene scene, ParticleSystem effect) {
		Material material = effect.GetComponent<Renderer>().sharedMaterial;
		Vector3 at = effect.transform.position;
		return effect.gameObject.name + " at (" + at.x + ", " + at.y + ", " + at.z + "), rate " + effect.emissionRate + ", size " + effect.startSize
			+ ", start colour " + Name(scene, effect.startColor) + ", material colour " + Name(scene, material.color)
			+ ", texture " + (material.mainTexture == null ? "none" : material.mainTexture.name);
	}

	static string Name(Scene scene, Color color) {
		int index = scene.particles.colors.IndexOf(color);
		return index >= 0 ? Scene.ColorNames[index] : "(" + color.r + ", " + color.g + ", " + color.b + ", " + color.a + ")";
	}
}
