// Stand-in for the engine's (Unity's) player loop, with a small host API for the console host and
// the tests: scene loading through a scene builder, one frame at a time, the GUI's press, hold and
// type, the drawn list and the log. Not the engine; see README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Makes the objects of the named scene (the host sets it).</summary>
		public static Action<string> sceneBuilder;
		public static List<GameObject> objects = new List<GameObject>();
		/// <summary>The GUI calls of the last frame: kind, text (#n for a text repeated in it) and content colour.</summary>
		public static List<Tuple<string, string, Color>> drawn = new List<Tuple<string, string, Color>>();
		public static List<string> log = new List<string>();
		public static List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
		public static string pendingLevel;
		public static bool quit;
		public static string pressed;
		public static string held;
		public static string typed;
		private static int heldFrames;
		private static List<Component> started = new List<Component>();
		private static List<KeyValuePair<IEnumerator, float>> coroutines = new List<KeyValuePair<IEnumerator, float>>();
		private static HashSet<Tuple<BoxCollider, BoxCollider>> touching = new HashSet<Tuple<BoxCollider, BoxCollider>>();

		/// <summary>Presses the control with this text in the next frame.</summary>
		public static void Press(string text)
		{
			pressed = text;
		}

		/// <summary>Holds the control with this text down for the next frames.</summary>
		public static void Hold(string text, int frames)
		{
			held = text;
			heldFrames = frames;
		}

		/// <summary>Runs one frame the way the engine does.</summary>
		public static void Frame()
		{
			if (pendingLevel != null)
				LoadPending();
			foreach (MonoBehaviour mb in Scripts().Where(c => !started.Contains(c)).ToList())
			{
				started.Add(mb);
				if (Call(mb, "Start", null) is IEnumerator routine)
					Step(routine);
			}
			foreach (KeyValuePair<float, Action> due in invokes.Where(i => i.Key <= Time.time).ToList())
			{
				invokes.Remove(due);
				due.Value();
			}
			foreach (KeyValuePair<IEnumerator, float> c in coroutines.Where(c => c.Value <= Time.time).ToList())
			{
				coroutines.Remove(c);
				Step(c.Key);
			}
			Send("Update");
			Overlaps();
			Send("LateUpdate");
			drawn.Clear();
			Send("OnGUI");
			pressed = null;
			if (heldFrames > 0 && --heldFrames == 0)
				held = null;
			PlayerPrefs.Save();
			Time.time += Time.deltaTime;
			Time.frameCount++;
		}

		/// <summary>Calls the script's method of that name, public or not, when it has one.</summary>
		public static object Call(MonoBehaviour mb, string methodName, object value)
		{
			MethodInfo m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == (value == null ? 0 : 1));
			try
			{
				return m == null ? null : m.Invoke(mb, value == null ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		private static IEnumerable<MonoBehaviour> Scripts()
		{
			return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
		}

		private static void Send(string methodName)
		{
			foreach (MonoBehaviour mb in Scripts())
				Call(mb, methodName, null);
		}

		private static void LoadPending()
		{
			Send("OnDisable");
			objects.Clear();
			started.Clear();
			invokes.Clear();
			coroutines.Clear();
			touching.Clear();
			Application.loadedLevelName = pendingLevel;
			pendingLevel = null;
			sceneBuilder(Application.loadedLevelName);
			Send("Awake");
			Send("OnEnable");
		}

		private static void Step(IEnumerator routine)
		{
			if (!routine.MoveNext())
				return;
			float wait = routine.Current is WaitForSeconds w ? w.seconds : 0f;
			coroutines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + wait));
		}

		/// <summary>OnTriggerEnter or OnCollisionEnter to both sides of a new overlap, OnCollisionStay while it lasts.</summary>
		private static void Overlaps()
		{
			List<BoxCollider> boxes = objects.SelectMany(go => go.components).OfType<BoxCollider>().ToList();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					Tuple<BoxCollider, BoxCollider> pair = Tuple.Create(a, b);
					if (!Overlap(a, b))
					{
						touching.Remove(pair);
						continue;
					}
					bool trigger = a.isTrigger || b.isTrigger;
					bool enter = touching.Add(pair);
					if (trigger && enter)
					{
						a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
					}
					else if (!trigger)
					{
						string message = enter ? "OnCollisionEnter" : "OnCollisionStay";
						a.gameObject.SendMessage(message, new Collision { gameObject = b.gameObject }, SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage(message, new Collision { gameObject = a.gameObject }, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}

		private static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 d = a.transform.position - b.transform.position;
			Vector3 s = (a.size + b.size) * 0.5f;
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}
	}
}
