// A plain stand-in for Unity's engine, not the engine: maths, physics bodies, input, time, sky and
// scene loading, with only the members the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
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

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }

		public float magnitude
		{
			get { return (float)Math.Sqrt(SqrMagnitude(this)); }
		}

		public Vector3 normalized
		{
			get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; }
		}

		public static float SqrMagnitude(Vector3 v)
		{
			return v.x * v.x + v.y * v.y + v.z * v.z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(0, 0, 0, 1); }
		}

		/// <summary>
		/// Turns by z about Z, then x about X, then y about Y, in degrees.
		/// </summary>
		internal static Quaternion Euler(Vector3 degrees)
		{
			return AngleAxis(degrees.y, Vector3.up) * AngleAxis(degrees.x, Vector3.right) * AngleAxis(degrees.z, Vector3.forward);
		}

		private static Quaternion AngleAxis(float degrees, Vector3 axis)
		{
			double half = degrees * Math.PI / 360;
			Vector3 sine = axis * (float)Math.Sin(half);
			return new Quaternion(sine.x, sine.y, sine.z, (float)Math.Cos(half));
		}

		internal static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion turned = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(turned.x, turned.y, turned.z);
		}
	}

	public enum ForceMode
	{
		Force,
		Acceleration,
		Impulse,
		VelocityChange
	}

	public enum RigidbodyConstraints
	{
		None
	}

	/// <summary>
	/// A body of mass 1 that the engine moves by its velocity each frame; no gravity.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }

		public RigidbodyConstraints constraints { get; set; }

		public bool freezeRotation { get; set; }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			bool overStep = mode == ForceMode.Force || mode == ForceMode.Acceleration;
			velocity += overStep ? force * Time.fixedDeltaTime : force;
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			AddForce(transform.rotation * force, mode);
		}
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Collision(GameObject other)
		{
			gameObject = other;
		}

		public GameObject gameObject { get; }
	}

	public class Camera : Component
	{
		public float depth { get; set; }

		/// <summary>
		/// The first running camera tagged "MainCamera".
		/// </summary>
		public static Camera main
		{
			get { return Engine.s_Objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public enum KeyCode
	{
		W,
		A,
		S,
		D,
		Space,
		UpArrow,
		DownArrow,
		LeftArrow,
		RightArrow
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key)
		{
			return s_Held.Contains(key);
		}

		/// <summary>
		/// True in the frame after the host lets the key go.
		/// </summary>
		public static bool GetKeyUp(KeyCode key)
		{
			return s_Up.Contains(key);
		}
	}

	public static class Time
	{
		public static float deltaTime
		{
			// Always one fixed step, unlike Unity, where deltaTime is the measured length of the
			// last frame.
			get { return Engine.c_Step; }
		}

		public static float fixedDeltaTime
		{
			get { return Engine.c_Step; }
		}

		public static float time
		{
			// Advances only when Engine.Frame runs; sent messages do not move time.
			get { return Engine.s_Frame * Engine.c_Step; }
		}
	}

	public static class Random
	{
		private static readonly System.Random s_Random = new System.Random();

		public static float Range(float min, float max)
		{
			// NextDouble is below 1, so max is never returned, unlike Unity's float Range, which
			// includes max.
			return min + (float)s_Random.NextDouble() * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			// Written to standard output exactly like Log, unlike Unity, which records it as a
			// warning.
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static void Quit()
		{
			Engine.QuitRequested = true;
		}
	}

	public class Material : Object
	{
		private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value)
		{
			m_Floats[name] = value;
		}

		public float GetFloat(string name)
		{
			return m_Floats.TryGetValue(name, out float value) ? value : 0f;
		}
	}

	public static class RenderSettings
	{
		public static Material skybox { get; set; }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Loads once the running frame or message is over; scenes are named by build index or name.
	/// </summary>
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.RequestLoad(sceneBuildIndex.ToString(CultureInfo.InvariantCulture));
		}

		public static void LoadScene(string sceneName)
		{
			Engine.RequestLoad(sceneName);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text { get; set; }
	}

	public class Dropdown : Component
	{
		public int value { get; set; }
	}
}
