// A plain stand-in for the Unity engine (which is not here): vectors, rotations, colours and the assets and
// components that show them. Nothing is drawn or animated.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up {
			get { return new Vector3(0, 1, 0); }
		}

		public static Vector3 forward {
			get { return new Vector3(0, 0, 1); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		/// <summary>
		/// The rotation that turns the z axis to the direction, with the world's up kept up.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward) {
			Vector3 f = Normalized(forward);
			Vector3 r = Normalized(Cross(Vector3.up, f));
			Vector3 u = Cross(f, r);
			// The rotation matrix has the columns r, u, f.
			float trace = r.x + u.y + f.z;
			if (trace > 0) {
				float s = MathF.Sqrt(trace + 1) * 2;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z) {
				float s = MathF.Sqrt(1 + r.x - u.y - f.z) * 2;
				return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				float s = MathF.Sqrt(1 + u.y - r.x - f.z) * 2;
				return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float t = MathF.Sqrt(1 + f.z - r.x - u.y) * 2;
			return new Quaternion((f.x + r.z) / t, (f.y + u.z) / t, t / 4, (r.y - u.x) / t);
		}

		static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		static Vector3 Normalized(Vector3 v) {
			float length = MathF.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
			return length == 0 ? v : v * (1 / length);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>
	/// A named blank placeholder: the game's art is missing.
	/// </summary>
	public class Texture : Object {
	}

	public class Material : Object {
		public Color color;
		public Texture mainTexture;

		public Material() { }

		public Material(Material source) {
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}

	public class Renderer : Component {
		public Material sharedMaterial;
	}

	public class ParticleSystem : Component {
		public float emissionRate;
		public float startSize;
		public Color startColor;
	}

	/// <summary>
	/// Keeps its named bools and the state last played; it animates nothing.
	/// </summary>
	public class Animator : Component {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public string state;

		public void SetBool(string name, bool value) {
			bools[name] = value;
		}

		public bool GetBool(string name) {
			return bools.TryGetValue(name, out bool value) && value;
		}

		public void Play(string stateName) {
			state = stateName;
		}
	}
}
