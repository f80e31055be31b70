// Stand-in for the Unity engine, written from what the game's scripts call: objects, components
// and the few built-in components they use. No renderer, no real physics, no audio.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class Object
	{
		public string name;

		// A deep copy of a prefab, placed at position in the live scene.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = Copy(original);
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy(GameObject original)
		{
			var copy = new GameObject(original.name) { tag = original.tag };
			copy.transform.position = original.transform.position;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.localEulerAngles = original.transform.localEulerAngles;
			foreach (var component in original.components.Where(component => component != original.transform))
			{
				copy.components.Add(component.CopyTo(copy));
			}
			foreach (var child in original.transform.children)
			{
				Copy(child.gameObject).transform.parent = copy.transform;
			}
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(GameObject obj)
		{
			Engine.doomed.Add(obj);
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			return Engine.Live().Select(go => go.GetComponent<T>()).FirstOrDefault(found => found != null);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Roots.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		// Itself first, then its children, depth first.
		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponent<T>() ?? transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal Component CopyTo(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	// Positions are the world's; a child does not follow its parent's moves.
	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		// The parent's children are destroyed with it; an object without a parent is a root.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Detach();
				parentTransform = value;
				if (value == null)
				{
					Engine.Roots.Add(gameObject);
				}
				else
				{
					value.children.Add(this);
				}
			}
		}

		internal void Detach()
		{
			if (parentTransform == null)
			{
				Engine.Roots.Remove(gameObject);
			}
			else
			{
				parentTransform.children.Remove(this);
			}
		}

		public Transform Find(string name)
		{
			return children.Find(child => child.gameObject.name == name);
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class CircleCollider2D : Component
	{
		public float radius = 0.5f;
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class Camera : Component
	{
		public static Camera main => FindObjectOfType<Camera>();
	}

	public class AudioSource : Component
	{
		// The sound device's stand-in: it prints the clip's name.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Console.WriteLine("sound " + clip.name);
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}
}
