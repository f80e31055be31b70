// Stand-in for the Unity engine: the value types, random numbers, time and keys that the game's
// scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

		public static float Distance(Vector2 a, Vector2 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			var distance = Distance(current, target);
			if (distance <= maxDistanceDelta)
			{
				return target;
			}
			var step = maxDistanceDelta / distance;
			return new Vector2(current.x + (target.x - current.x) * step, current.y + (target.y - current.y) * step);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}

		public static Color white => new Color(1, 1, 1);
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		public static int Range(int minInclusive, int maxExclusive)
		{
			return generator.Next(minInclusive, maxExclusive);
		}

		/// <summary>
		/// Never returns maxInclusive, because NextDouble stays below 1, unlike Unity, whose float
		/// range includes its maximum.
		/// </summary>
		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
		}
	}

	public static class Time
	{
		/// <summary>
		/// This is a fixed value, unlike Unity, where it is the measured time of the frame.
		/// </summary>
		public static float deltaTime => Engine.FrameTime;
	}

	public enum KeyCode
	{
		R
	}

	// The host sets the axes held and the keys pressed this frame.
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		public static float GetAxis(string axisName)
		{
			// An axis that was never set reads 0 here, where Unity throws, and values come back
			// unsmoothed.
			return axes.TryGetValue(axisName, out var value) ? value : 0f;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return pressed.Contains(key);
		}

		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		public static void PressKey(KeyCode key)
		{
			pressed.Add(key);
		}
	}
}
