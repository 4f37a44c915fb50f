// Stand-in for the engine's (Unity's) value types and static services: only the members the game's
// scripts call, with Unity's names and meanings. Not the engine; see README.
using System;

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

		public static Vector2 zero { get { return new Vector2(0, 0); } }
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

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString()
		{
			return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
		}
	}

	/// <summary>A rotation about the vertical axis only, which is all the game uses.</summary>
	public struct Quaternion
	{
		private float yaw;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { yaw = y };
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			double r = q.yaw * Math.PI / 180;
			float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
			return new Vector3(v.x * cos + v.z * sin, v.y, -v.x * sin + v.z * cos);
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
	}

	public static class Mathf
	{
		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}

		public static float LerpAngle(float a, float b, float t)
		{
			// A difference of exactly 180 degrees turns the negative way in this stub, whereas
			// Unity's LerpAngle turns +180.
			float delta = ((b - a) % 360f + 540f) % 360f - 180f;
			return a + delta * Math.Clamp(t, 0f, 1f);
		}
	}

	public static class Random
	{
		private static System.Random generator = new System.Random();

		public static int seed { set { generator = new System.Random(value); } }

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			// This stub never returns max, because NextDouble stays below 1, while Unity's float
			// Range can return it.
			return min + (float)generator.NextDouble() * (max - min);
		}
	}

	/// <summary>Frames run at a fixed 30 per second.</summary>
	public static class Time
	{
		public static float deltaTime = 1f / 30f;
		public static float time;
		public static int frameCount;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>A desktop with no touches, no tilt and no axis input.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static bool multiTouchEnabled = false;
		public static Vector3 acceleration;

		public static float GetAxis(string axisName)
		{
			return 0f;
		}
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo
	{
		public static DeviceType deviceType = DeviceType.Desktop;
	}

	public enum Space { World, Self }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.log.Add(message.ToString());
			Console.WriteLine(message);
		}
	}
}
