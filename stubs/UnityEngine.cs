// A plain stand-in for the Unity engine (namespace UnityEngine), not the engine: it holds the objects,
// components and values that the project and its start call, so that the scripts run outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		// Takes a GameObject out of its parent, as the engine does once the frame ends.
		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject)
			{
				gameObject.transform.SetParent(null);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		// This object first, then its children, depth first.
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform)
			{
				if (found == null) found = child.GetComponentInChildren<T>();
			}
			return found;
		}
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message) { Console.WriteLine(message); }
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		// A component type that is a Transform, such as RectTransform, becomes the object's transform.
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			AddComponent(components.FirstOrDefault(type => typeof(Transform).IsAssignableFrom(type)) ?? typeof(Transform));
			foreach (Type type in components.Where(type => !typeof(Transform).IsAssignableFrom(type)))
			{
				AddComponent(type);
			}
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// As the engine does, a script's Awake runs as soon as it is added.
		Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			type.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public int childCount { get { return children.Count; } }

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}

		public Transform GetChild(int index) { return children[index]; }

		// Walks a copy, so that children may be destroyed on the way.
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public struct Rect
	{
		public float height;
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Rect rect { get { return new Rect { height = sizeDelta.y }; } }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		// 0..1 becomes 0..255.
		public static implicit operator Color32(Color c)
		{
			return new Color32 { r = toByte(c.r), g = toByte(c.g), b = toByte(c.b), a = toByte(c.a) };
		}

		static byte toByte(float value) { return (byte)Math.Round(Math.Clamp(value, 0f, 1f) * 255f); }
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool blocksRaycasts = true;
	}

	// The sound device's stand-in: playing writes one line naming the sound.
	public class AudioSource : Component
	{
		public void Play() { Console.WriteLine("(sound: " + name + ")"); }
	}

	// Keeps its keys on disk, as the engine does: PlayerPrefs.txt in the working folder, one key=value a line.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, string> load()
		{
			return File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
		}

		public static bool HasKey(string key) { return load().ContainsKey(key); }

		public static void SetInt(string key, int value)
		{
			Dictionary<string, string> prefs = load();
			prefs[key] = value.ToString();
			File.WriteAllLines(file, prefs.Select(pair => pair.Key + "=" + pair.Value));
		}
	}
}
