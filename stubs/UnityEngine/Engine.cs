// Stands in for the Unity engine: the player's own part, which runs the scene frame by frame.
// It calls the messages as Unity does: Awake on AddComponent; each frame Start once on new
// behaviours, then Update, the coroutines, OnPostRender on the camera's scripts, and the
// coroutines waiting for the end of the frame; then Time advances. Keys come from the stand-in
// keyboard: Press, or one line of key names a frame on the program's standard input.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly ConcurrentQueue<string[]> keys = new ConcurrentQueue<string[]>();
		internal static bool quitRequested;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
		}

		/// <summary>Queues keys that are down in the next frame.</summary>
		public static void Press(params string[] names)
		{
			keys.Enqueue(names);
		}

		/// <summary>Drops every object and coroutine of the scene, as a new scene load does.</summary>
		public static void Clear()
		{
			objects.Clear();
			routines.Clear();
			keys.Clear();
			quitRequested = false;
		}

		/// <summary>Runs frames in real time, about 60 a second, until Application.Quit.</summary>
		public static void Run()
		{
			new Thread(ReadKeys) { IsBackground = true }.Start();
			Stopwatch clock = Stopwatch.StartNew();
			double last = 0;
			float deltaTime = 1.0f / 60.0f;
			while (!quitRequested)
			{
				Frame(deltaTime);
				int wait = 16 - (int)(clock.Elapsed.TotalMilliseconds - last);
				if (wait > 0)
				{
					Thread.Sleep(wait);
				}
				double now = clock.Elapsed.TotalMilliseconds;
				deltaTime = (float)((now - last) / 1000.0);
				last = now;
			}
			foreach (MonoBehaviour b in Behaviours())
			{
				b.Send("OnApplicationQuit");
			}
		}

		static void ReadKeys()
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				Press(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.smoothDeltaTime = Time.smoothDeltaTime == 0 ? deltaTime : Time.smoothDeltaTime * 0.8f + deltaTime * 0.2f;
			string[] down;
			Input.down = keys.TryDequeue(out down) ? down : new string[0];

			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.started)
				{
					b.started = true;
					b.Send("Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours())
			{
				b.Send("Update");
			}
			StepRoutines(false);
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.gameObject.Has(typeof(Camera)))
				{
					b.Send("OnPostRender");
				}
			}
			StepRoutines(true);
			Time.time += deltaTime;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.active)
				{
					foreach (Component c in go.components)
					{
						if (c is MonoBehaviour)
						{
							list.Add((MonoBehaviour)c);
						}
					}
				}
			}
			return list;
		}

		internal static void StartRoutine(MonoBehaviour owner, string methodName, object[] args)
		{
			MethodInfo method = owner.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Routine r = new Routine { owner = owner, steps = (IEnumerator)method.Invoke(owner, args) };
			routines.Add(r);
			Step(r);
		}

		static void StepRoutines(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				object wait = r.steps.Current;
				if (!objects.Contains(r.owner.gameObject))
				{
					routines.Remove(r);
				}
				else if ((wait is WaitForEndOfFrame) == endOfFrame && !(wait is WWW && !((WWW)wait).isDone))
				{
					Step(r);
				}
			}
		}

		static void Step(Routine r)
		{
			if (!r.steps.MoveNext())
			{
				routines.Remove(r);
			}
		}
	}
}
