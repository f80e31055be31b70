// Stand-in for the Unity engine: the host's side of it (the live scene, the scenes the host
// registers, the frame loop with circle contacts) and the scene manager that the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		public static readonly List<GameObject> Roots = new List<GameObject>();
		public static string Scene { get; private set; }
		internal static string pendingScene;
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		public static void AddScene(string name, Action build)
		{
			scenes[name] = build;
		}

		// Keeps a prefab out of the live scene: it gets no messages, is not found and is not
		// destroyed with the scene.
		public static GameObject Prefab(GameObject go)
		{
			Roots.Remove(go);
			return go;
		}

		public static List<GameObject> Live()
		{
			var all = new List<GameObject>();
			void Add(GameObject go)
			{
				all.Add(go);
				go.transform.children.ForEach(child => Add(child.gameObject));
			}
			Roots.ForEach(Add);
			return all;
		}

		// Destroys every object of the scene, with OnDestroy, and builds the named one.
		public static void Load(string name)
		{
			pendingScene = null;
			doomed.Clear();
			while (Roots.Count > 0)
			{
				Kill(Roots[0]);
			}
			touching.Clear();
			Scene = name;
			scenes[name]();
		}

		public static void RunFrame()
		{
			var behaviours = Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
			foreach (var behaviour in behaviours.Where(behaviour => !behaviour.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			behaviours.ForEach(behaviour => Send(behaviour, "FixedUpdate"));
			foreach (var body in Live().Select(go => go.GetComponent<Rigidbody2D>()).Where(body => body != null))
			{
				var position = body.transform.position;
				body.transform.position = new Vector3(position.x + body.velocity.x * FrameTime, position.y + body.velocity.y * FrameTime, position.z);
			}
			Collide();
			behaviours.ForEach(behaviour => Send(behaviour, "Update"));
			Input.pressed.Clear();
			while (doomed.Count > 0)
			{
				var go = doomed[0];
				doomed.RemoveAt(0);
				Kill(go);
			}
			if (pendingScene != null)
			{
				Load(pendingScene);
			}
		}

		// A pair of colliders that overlap now and did not at the previous frame gets
		// OnCollisionEnter2D on both sides.
		static void Collide()
		{
			var bodies = Live().Select(go => (go, collider: go.GetComponent<CircleCollider2D>())).Where(body => body.collider != null).ToList();
			var now = new HashSet<(GameObject, GameObject)>();
			foreach (var a in bodies)
			{
				foreach (var b in bodies)
				{
					if (a.go != b.go && Vector2.Distance(a.go.transform.position, b.go.transform.position) < a.collider.radius + b.collider.radius && now.Add((a.go, b.go)) && !touching.Contains((a.go, b.go)))
					{
						foreach (var behaviour in a.go.components.OfType<MonoBehaviour>().ToList())
						{
							Send(behaviour, "OnCollisionEnter2D", new Collision2D { gameObject = b.go });
						}
					}
				}
			}
			touching = now;
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			go.destroyed = true;
			go.transform.Detach();
			foreach (var behaviour in go.components.OfType<MonoBehaviour>())
			{
				Send(behaviour, "OnDestroy");
			}
			go.transform.children.ToList().ForEach(child => Kill(child.gameObject));
		}

		// Messages are the scripts' own methods, private or not; a script's exception stops the run.
		static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				method?.Invoke(behaviour, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single
	}

	public static class SceneManager
	{
		// Takes effect at the end of the frame.
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			Engine.pendingScene = sceneName;
		}
	}
}
