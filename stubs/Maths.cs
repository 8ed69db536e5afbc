// A plain stand-in for the Unity engine: its maths, its input, and what it draws written out as text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static float Distance(Vector2 a, Vector2 b) => new Vector3(a.x - b.x, a.y - b.y, 0).magnitude;
		// The angle between the two, in degrees from 0 to 180.
		public static float Angle(Vector2 from, Vector2 to)
		{
			float lengths = Distance(from, zero) * Distance(to, zero);
			return lengths == 0 ? 0 : (float)(Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1)) * 180 / Math.PI);
		}
		public override string ToString() => $"({x:F1}, {y:F1})";
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	// A rotation kept as its Euler angles, turned in Unity's order: about z, then x, then y.
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
		public static Vector3 operator *(Quaternion q, Vector3 v) => Turn(Turn(Turn(v, 2, q.eulerAngles.z), 0, q.eulerAngles.x), 1, q.eulerAngles.y);
		internal Vector3 Undo(Vector3 v) => Turn(Turn(Turn(v, 1, -eulerAngles.y), 0, -eulerAngles.x), 2, -eulerAngles.z);

		static Vector3 Turn(Vector3 v, int axis, float degrees)
		{
			float c = (float)Math.Cos(degrees * Math.PI / 180), s = (float)Math.Sin(degrees * Math.PI / 180);
			return axis == 0 ? new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c)
				: axis == 1 ? new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s)
				: new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 center => new Vector2(x + width / 2, y + height / 2);
		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		public override string ToString() => $"(x:{x:F1}, y:{y:F1}, width:{width:F1}, height:{height:F1})";
	}

	public struct Matrix4x4 { }

	public struct Color
	{
		public float r, g, b, a;

		public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static float Round(float f) => (float)Math.Round(f);
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		/// <summary>
		/// A fixed absolute tolerance of 1e-6, unlike Unity, whose tolerance grows with the larger
		/// of the two values.
		/// </summary>
		public static bool Approximately(float a, float b) => Math.Abs(a - b) < 1e-6f;
	}

	public struct RaycastHit { public Vector3 point; }

	// The only collider of this world is the ground, the plane y = 0.
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			float t = -origin.y / direction.y;
			hitInfo = new RaycastHit { point = origin + direction * t };
			return t >= 0 && t * direction.magnitude <= maxDistance;
		}
	}

	// Frame time, screen size and touches are set by the engine's part.
	public static class Time { public static float deltaTime; }
	public static class Screen { public static int width, height; }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public int fingerId; public Vector2 position; public TouchPhase phase; }

	public static class Input
	{
		/// <summary>
		/// Assignable here; Unity's Input.touches is read-only and comes from the device.
		/// </summary>
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary while the process runs, unlike Unity, which saves
		/// them between runs.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

	public static class GUI
	{
		public static GUISkin skin;
		/// <summary>
		/// Holds nothing, so setting or restoring it changes no drawing, unlike Unity, where
		/// GUI.matrix transforms later GUI calls; RotateAroundPivot likewise only prints.
		/// </summary>
		public static Matrix4x4 matrix;

		public static void DrawTexture(Rect position, Texture image) { Console.WriteLine($"draw texture {image.name} in {position}"); }
		public static void Label(Rect position, string text) { Console.WriteLine($"draw label \"{text}\" in {position}"); }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { Console.WriteLine($"turn what is drawn next by {angle:F1} degrees around {pivotPoint}"); }
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to) { Console.WriteLine($"draw line from {from} to {to}"); }
	}
}
