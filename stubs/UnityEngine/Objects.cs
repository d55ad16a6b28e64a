// A plain stand-in for the Unity engine (which is not here): objects, components and behaviours.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// A copy named "name(Clone)" with copies of the original's components; what they refer to stays shared.
		/// </summary>
		public static GameObject Instantiate(GameObject original) {
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localEulerAngles = original.transform.localEulerAngles;
			foreach (Component component in original.components) {
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.Add(clone);
			}
			return copy;
		}

		/// <summary>
		/// Removes a component from its GameObject, or a GameObject with all its components, at once.
		/// </summary>
		public static void Destroy(Object obj) {
			obj.destroyed = true;
			if (obj is GameObject gameObject) {
				foreach (Component component in gameObject.components)
					component.destroyed = true;
				gameObject.components.Clear();
			} else if (obj is Component component) {
				component.gameObject.components.Remove(component);
			}
		}
	}

	public class GameObject : Object {
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this, name = name };
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this, name = name };
			Add(component);
			return component;
		}

		internal void Add(Component component) {
			components.Add(component);
			if (component is MonoBehaviour behaviour)
				FrameLoop.Add(behaviour);
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components)
				if (component is T found)
					return found;
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		public MonoBehaviour() { }

		/// <summary>
		/// Runs the routine at once up to its first yield; the frame loop goes on with it after its WaitForSeconds.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			FrameLoop.Resume(this, routine);
		}

		/// <summary>
		/// Writes the message to the engine's console, standard output.
		/// </summary>
		public static void print(object message) {
			System.Console.WriteLine(message);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);
		Vector3 euler;
		List<Transform> children = new List<Transform>();

		/// <summary>
		/// Each angle is kept in [0, 360), as the engine reports it: set -1, read 359.
		/// </summary>
		public Vector3 localEulerAngles {
			get { return euler; }
			set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		static float Wrap(float angle) {
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}

		public void SetParent(Transform parent) {
			parent.children.Add(this);
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}
	}
}
