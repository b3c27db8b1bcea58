// Stand-in for the Unity engine's player loop. The host registers one builder per scene, loads
// the first scene and drives frames; Application.LoadLevel loads the next one at a frame's end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		/// <summary>Set by Application.Quit.</summary>
		public static bool quit;
		internal static readonly List<IEnumerator> routines = new List<IEnumerator>();
		internal static string next;
		/// <summary>Scaled seconds since the program started.</summary>
		internal static float time;

		/// <summary>Removes every object and runs the scene's builder.</summary>
		public static void Load(string scene)
		{
			objects.Clear();
			routines.Clear();
			scenes[scene]();
		}

		/// <summary>Physics events, Start, Update, coroutines, destroyed objects, then a pending scene load.</summary>
		public static void Frame(float seconds)
		{
			// Before deltaTime changes: the movement that physics measures happened in the last frame.
			Physics.Step();
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var behaviour in behaviours)
				if (!behaviour.started && Live(behaviour))
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			foreach (var behaviour in behaviours)
				if (behaviour.started && Live(behaviour))
					Call(behaviour, "Update");
			foreach (var routine in routines.ToList())
				if (!(routine.Current is WWW www && !www.isDone) && !routine.MoveNext())
					routines.Remove(routine);
			foreach (var gone in objects.Where(o => o.destroyAt <= time))
				gone.destroyed = true;
			objects.RemoveAll(o => o.destroyed);
			if (next != null)
			{
				var scene = next;
				next = null;
				Load(scene);
			}
		}

		static bool Live(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;

		/// <summary>Calls a method by name, private ones too, as Unity calls Start, Update and the physics messages.</summary>
		internal static void Call(object target, string method, params object[] arguments)
		{
			var found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (found != null)
				found.Invoke(target, BindingFlags.DoNotWrapExceptions, null, found.GetParameters().Length == 0 ? null : arguments, null);
		}
	}
}
