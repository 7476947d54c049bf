// A plain stand-in for Unity's engine, not the engine: it holds only what the game's scripts call
// and what a host needs to drive them. No rendering, sound, gravity or collision detection:
// the host sends contacts, holds keys and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the stand-in: scenes, frames, keys and messages.
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// One frame is one fixed step of this many seconds.
		/// </summary>
		public const float c_Step = 0.02f;

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		private static readonly List<(float due, Object owner, Action action)> s_Timers = new List<(float, Object, Action)>();
		private static string s_PendingScene;
		internal static int s_Frame;

		/// <summary>
		/// Builds the scene named by build index or name; set by the host.
		/// </summary>
		public static Action<string> SceneBuilder;

		public static string Scene { get; private set; }

		public static bool QuitRequested { get; internal set; }

		/// <summary>
		/// Destroys every object, kept ones included, and clears time, keys, timers and the sky.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject o in s_Objects.ToArray())
				Remove(o);
			s_Timers.Clear();
			s_Frame = 0;
			Input.s_Held.Clear();
			Input.s_Up.Clear();
			RenderSettings.skybox = null;
			QuitRequested = false;
			s_PendingScene = null;
			Scene = null;
		}

		/// <summary>
		/// Unloads every object but those kept through loads, then has the host build the scene.
		/// </summary>
		public static void Load(string scene)
		{
			s_PendingScene = null;
			foreach (GameObject o in s_Objects.ToArray())
				if (o.transform.parent == null && !o.m_Kept)
					Remove(o);
			Scene = scene;
			SceneBuilder(scene);
		}

		internal static void RequestLoad(string scene)
		{
			s_PendingScene = scene;
		}

		public static GameObject Find(string name)
		{
			return s_Objects.FirstOrDefault(o => o.name == name);
		}

		public static void Press(KeyCode key)
		{
			Input.s_Held.Add(key);
		}

		public static void Release(KeyCode key)
		{
			if (Input.s_Held.Remove(key))
				Input.s_Up.Add(key);
		}

		/// <summary>
		/// Runs one frame: Start where due, FixedUpdate, Rigidbody motion, Update, then the timers
		/// that have come due and a scene load that a script asked for.
		/// </summary>
		public static void Frame()
		{
			s_Frame++;
			RunAll(null);
			RunAll("FixedUpdate");
			foreach (GameObject o in s_Objects.ToArray())
			{
				Rigidbody body = o.GetComponent<Rigidbody>();
				if (body != null && o.activeInHierarchy)
					o.transform.position += body.velocity * c_Step;
			}
			RunAll("Update");
			foreach (var timer in s_Timers.Where(t => t.due <= Time.time + 1e-4f).ToList())
			{
				s_Timers.Remove(timer);
				if (timer.owner != null)
					timer.action();
			}
			Input.s_Up.Clear();
			LoadPending();
		}

		/// <summary>
		/// Sends a message to the running scripts of an object, as the engine sends contacts and UI
		/// events; true when one of them has the method.
		/// </summary>
		public static bool Send(GameObject target, string message, object arg = null, bool publicOnly = false)
		{
			RunAll(null);
			bool received = false;
			foreach (MonoBehaviour script in target.m_Components.OfType<MonoBehaviour>().ToArray())
				received |= script.running && Call(script, message, arg == null ? new object[0] : new[] { arg }, publicOnly);
			LoadPending();
			return received;
		}

		internal static void Later(float seconds, Object owner, Action action)
		{
			s_Timers.Add((Time.time + seconds, owner, action));
		}

		internal static bool Call(MonoBehaviour script, string name, object[] args, bool publicOnly = false)
		{
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | (publicOnly ? 0 : BindingFlags.NonPublic);
			MethodInfo method = script.GetType().GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
			method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
			return method != null;
		}

		internal static void Remove(GameObject o)
		{
			if (o.m_Destroyed)
				return;
			o.m_Destroyed = true;
			s_Objects.Remove(o);
			foreach (Transform child in o.transform)
				Remove(child.gameObject);
			o.transform.parent?.m_Children.Remove(o.transform);
		}

		private static void RunAll(string message)
		{
			foreach (MonoBehaviour script in s_Objects.ToArray().SelectMany(o => o.m_Components.OfType<MonoBehaviour>()).ToList())
			{
				if (!script.running)
					continue;
				if (!script.m_Started)
				{
					script.m_Started = true;
					Call(script, "Start", new object[0]);
				}
				if (message != null && script.running)
					Call(script, message, new object[0]);
			}
		}

		private static void LoadPending()
		{
			if (s_PendingScene != null)
				Load(s_PendingScene);
		}
	}
}
