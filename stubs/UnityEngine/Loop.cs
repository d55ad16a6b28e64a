// A plain stand-in for the Unity engine (which is not here): time, keys, randomness, the application, and the
// frame loop that the engine runs its behaviours and coroutines with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public enum KeyCode { LeftArrow, RightArrow }

	public static class Input {
		internal static KeyCode[] down = new KeyCode[0];

		/// <summary>
		/// True in the frame in which the key went down.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) {
			return Array.IndexOf(down, key) >= 0;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
	}

	public static class Random {
		static System.Random random = new System.Random();

		/// <summary>
		/// A whole number from min up to max, max excluded.
		/// </summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Application {
		public static event Action quitting;

		public static void Quit() {
			quitting?.Invoke();
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The engine's own loop (no engine API): starts, updates and resumes the behaviours that AddComponent registers.
	/// </summary>
	public static class FrameLoop {
		const float FrameTime = 1f / 60;
		static int frames;
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static List<(MonoBehaviour owner, IEnumerator routine, float at)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();

		/// <summary>
		/// Forgets every behaviour and coroutine and sets the time back to 0, as loading a new scene does.
		/// </summary>
		public static void Clear() {
			behaviours.Clear();
			started.Clear();
			waiting.Clear();
			frames = 0;
			Time.time = 0;
		}

		internal static void Add(MonoBehaviour behaviour) {
			behaviours.Add(behaviour);
		}

		/// <summary>
		/// One frame with the given keys down: OnEnable and Start for the behaviours that have not started, Update for
		/// every live one, then the coroutines whose wait has passed; then the time moves on.
		/// </summary>
		public static void Frame(params KeyCode[] keys) {
			Input.down = keys;
			behaviours.RemoveAll(behaviour => behaviour.destroyed);
			foreach (MonoBehaviour behaviour in behaviours.ToArray()) {
				if (started.Add(behaviour)) {
					Send(behaviour, "OnEnable");
					Send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
				Send(behaviour, "Update");
			foreach (var coroutine in waiting.ToArray()) {
				if (coroutine.owner.destroyed) {
					waiting.Remove(coroutine);
				} else if (Time.time >= coroutine.at) {
					waiting.Remove(coroutine);
					Resume(coroutine.owner, coroutine.routine);
				}
			}
			Input.down = new KeyCode[0];
			Time.time = ++frames * FrameTime;
		}

		/// <summary>
		/// Frames go on for that many seconds.
		/// </summary>
		public static void Wait(float seconds) {
			for (int i = (int)MathF.Ceiling(seconds / FrameTime); i > 0; i--)
				Frame();
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) {
				float seconds = routine.Current is WaitForSeconds wait ? wait.seconds : 0;
				waiting.Add((owner, routine, Time.time + seconds));
			}
		}

		static void Send(MonoBehaviour behaviour, string message) {
			if (behaviour.destroyed)
				return;
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null)
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
