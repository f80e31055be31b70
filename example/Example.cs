// The host's part, which Unity plays in the real game: builds the scenes that the scripts load,
// runs the frames and reads the keys, a line of standard input at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Example
{
	static readonly Dictionary<string, Color> colours = new Dictionary<string, Color>
	{
		{ "white", Color.white }, { "red", new Color(1, 0, 0) }, { "brown", new Color(0.6f, 0.4f, 0.2f) },
		{ "green", new Color(0, 0.8f, 0) }, { "pink", new Color(1, 0.5f, 0.8f) }, { "blue", new Color(0, 0, 1) }
	};
	public static GameObject[] Forts;
	public static GameObject[] Flags;

	public static void Main()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Start();
		Console.WriteLine(State());
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Console.WriteLine(Play(line));
		}
	}

	public static void Start()
	{
		Engine.AddScene("main", BuildMain);
		Engine.AddScene("Win", () => new GameObject("loader").AddComponent<loader>());
		Engine.AddScene("Loose", () => new GameObject("loader").AddComponent<loader>());
		Engine.Load("main");
	}

	// A line names the keys held (W A S D R, . for none) and how many frames to run.
	public static string Play(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var keys = words.FirstOrDefault()?.ToUpperInvariant();
		var frames = 1;
		if (keys == null || words.Length > 2 || keys != "." && keys.Trim('W', 'A', 'S', 'D', 'R') != "" || words.Length == 2 && (!int.TryParse(words[1], out frames) || frames < 1))
		{
			return "cannot read \"" + line + "\": type the keys held (W A S D R, or . for none) and a number of frames";
		}
		Input.SetAxis("Horizontal", (keys.Contains('D') ? 1 : 0) - (keys.Contains('A') ? 1 : 0));
		Input.SetAxis("Vertical", (keys.Contains('W') ? 1 : 0) - (keys.Contains('S') ? 1 : 0));
		for (var frame = 0; frame < frames; frame++)
		{
			if (frame == 0 && keys.Contains('R'))
			{
				Input.PressKey(KeyCode.R);
			}
			Engine.RunFrame();
		}
		return State();
	}

	public static string State()
	{
		if (Engine.Scene != "main")
		{
			return "scene " + Engine.Scene;
		}
		var hero = Object.FindObjectOfType<Player>();
		var lines = new List<string> { "scene main", $"hero at {Show(hero.transform.position)}, health {hero.health}", $"castle health {Object.FindObjectOfType<PlayerCastle>().health}, followers {PlayerNPC.NPCCount}" };
		Vector2[] targets = { EnemyNPC.brownTarget, EnemyNPC.greenTarget, EnemyNPC.pinkTarget, EnemyNPC.blueTarget };
		for (var i = 0; i < 4; i++)
		{
			lines.Add(Engine.Roots.Contains(Forts[i]) ? $"fort {i + 1} health {Forts[i].GetComponent<EnemyCastle>().health}, units {EnemyMainManager.GetCount(i + 1)}, target {Show(targets[i])}" : $"fort {i + 1} destroyed");
			lines.Add($"flag {i + 1} owner {Flags[i].GetComponent<Flag>().ownerId}, {colours.First(pair => pair.Value.Equals(Flags[i].GetComponent<SpriteRenderer>().color)).Key}");
		}
		lines.Add("blood splats " + Engine.Roots.Count(go => go.GetComponent<Blood>() != null));
		return string.Join(Environment.NewLine, lines);
	}

	static string Show(Vector2 point)
	{
		return $"({point.x:0.00}, {point.y:0.00})";
	}

	// The castle in the middle, the hero below it, the forts in the corners and each fort's flag
	// halfway to the middle.
	static void BuildMain()
	{
		new GameObject("camera").AddComponent<Camera>();
		new GameObject("loader").AddComponent<loader>();
		var hero = Body("hero", "Player", 0, -4, "red", true);
		hero.AddComponent<Rigidbody2D>();
		hero.AddComponent<Player>();
		var follower = Engine.Prefab(Body("follower", "PlayerNPC", 0, 0, "white", true));
		follower.AddComponent<PlayerNPC>();
		Set(Body("castle", "PlayerCastle", 0, 0, "white", true).AddComponent<PlayerCastle>(), "PlayerNPCInstance", follower, "hpSprites", Sprites("ruined", "damaged"));
		var blood = Engine.Prefab(new GameObject("blood"));
		blood.AddComponent<SpriteRenderer>();
		Set(blood.AddComponent<Blood>(), "blood", Sprites("blood1", "blood2"));
		var unit = Engine.Prefab(Body("unit", "EnemyNPC", 0, 0, "white", true));
		Set(unit.AddComponent<EnemyNPC>(), "deathSounds", new[] { new AudioClip { name = "death1" }, new AudioClip { name = "death2" } }, "blood", blood);
		var flags = new Flag[4];
		Forts = new GameObject[4];
		Flags = new GameObject[4];
		for (var i = 0; i < 4; i++)
		{
			float x = i % 2 == 0 ? -11 : 11, y = i < 2 ? 11 : -11;
			Flags[i] = Body("flag" + (i + 1), "Flag", x / 2, y / 2, "white", false);
			flags[i] = Flags[i].AddComponent<Flag>();
			Forts[i] = Body("fort" + (i + 1), "EnemyCastle", x, y, new[] { "brown", "green", "pink", "blue" }[i], true);
			Set(Forts[i].AddComponent<EnemyCastle>(), "id", i + 1, "flags", flags, "hpSprites", Sprites("ruined", "damaged"), "EnemyNPCInstance", unit);
		}
	}

	// A body with a sprite, a circle collider and, when it has health, a health bar: a child
	// holding hpbar, with its own child named "bar".
	static GameObject Body(string name, string tag, float x, float y, string colour, bool hasBar)
	{
		var body = new GameObject(name) { tag = tag };
		body.transform.position = new Vector3(x, y, 0);
		body.AddComponent<SpriteRenderer>().color = colours[colour];
		body.AddComponent<CircleCollider2D>();
		if (hasBar)
		{
			var bar = new GameObject("hpbar");
			bar.AddComponent<hpbar>();
			bar.transform.parent = body.transform;
			new GameObject("bar").transform.parent = bar.transform;
		}
		return body;
	}

	static Sprite[] Sprites(params string[] names)
	{
		return names.Select(name => new Sprite { name = name }).ToArray();
	}

	// Sets serialized fields the way the engine does, private or not, from name and value pairs.
	static void Set(object script, params object[] fields)
	{
		for (var i = 0; i < fields.Length; i += 2)
		{
			script.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, fields[i + 1]);
		}
	}
}
