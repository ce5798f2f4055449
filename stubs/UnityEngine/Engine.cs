// Plain stand-in for the Unity engine, which is not rebuilt here: the host's side. It keeps the
// scenes that the host registers in code, runs frames, resumes coroutines and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal const BindingFlags anyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DoNotWrapExceptions;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static bool building;
		internal static int frame;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		/// <summary>
		/// build creates the scene's objects; it runs afresh on every load of the scene.
		/// </summary>
		public static void AddScene(string name, Action build) {
			scenes[name] = build;
		}

		/// <summary>
		/// Back to an empty engine: no scenes, objects, coroutines, loads or PlayerPrefs, time 0.
		/// </summary>
		public static void Reset() {
			scenes.Clear();
			objects.Clear();
			toDestroy.Clear();
			routines.Clear();
			loads.Clear();
			PlayerPrefs.DeleteAll();
			Time.time = 0;
			frame = 0;
			Application.loadedLevelName = null;
		}

		/// <summary>
		/// Runs one frame of the given length.
		/// </summary>
		public static void Frame(float seconds) {
			frame++;
			Time.deltaTime = seconds;
			Time.time += seconds;
			foreach (AsyncOperation load in loads.ToArray()) {
				if (load.progress < 0.9f) {
					load.progress = 0.9f;
				} else if (load.allowSceneActivation) {
					loads.Remove(load);
					Load(load.sceneName);
					load.progress = 1;
					load.isDone = true;
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (!behaviour.started && Live(behaviour)) {
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours())
				if (behaviour.started && Live(behaviour))
					Send(behaviour, "Update");
			Resume(false);
			Resume(true);
			DestroyPending();
		}

		internal static bool Exists(string name) {
			if (name != null && scenes.ContainsKey(name))
				return true;
			Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			return false;
		}

		/// <summary>
		/// Destroys the old scene's objects but the kept ones, builds the new scene, then enables it.
		/// </summary>
		internal static void Load(string name) {
			DestroyPending();
			foreach (GameObject old in objects.ToArray())
				if (!old.kept)
					Remove(old);
			Application.loadedLevelName = name;
			int first = objects.Count;
			building = true;
			scenes[name]();
			building = false;
			foreach (GameObject built in objects.GetRange(first, objects.Count - first))
				if (built.activeSelf)
					foreach (Component component in built.components.ToArray())
						if (component is MonoBehaviour)
							Send((MonoBehaviour)component, "OnEnable");
		}

		internal static void Send(MonoBehaviour behaviour, string message) {
			MethodInfo method = behaviour.GetType().GetMethod(message, anyInstance, Type.EmptyTypes);
			if (method != null)
				method.Invoke(behaviour, null);
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine) {
			Routine started = new Routine { owner = owner, routine = routine };
			routines.Add(started);
			started.Step();
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in objects)
				foreach (Component component in gameObject.components)
					if (component is MonoBehaviour)
						behaviours.Add((MonoBehaviour)component);
			return behaviours;
		}

		static bool Live(Component component) {
			return !component.destroyed && component.gameObject.activeSelf;
		}

		static void Resume(bool endOfFrame) {
			foreach (Routine routine in routines.ToArray())
				if (routines.Contains(routine) && (routine.routine.Current is WaitForEndOfFrame) == endOfFrame && routine.Ready())
					routine.Step();
		}

		static void DestroyPending() {
			foreach (Object obj in toDestroy.ToArray()) {
				if (obj is GameObject)
					Remove((GameObject)obj);
				else if (obj is Component && ((Component)obj).gameObject.components.Remove((Component)obj))
					obj.destroyed = true;
			}
			toDestroy.Clear();
		}

		static void Remove(GameObject gameObject) {
			gameObject.destroyed = true;
			foreach (Component component in gameObject.components)
				component.destroyed = true;
			objects.Remove(gameObject);
			routines.RemoveAll(routine => routine.owner.gameObject == gameObject);
		}
	}

	/// <summary>
	/// A coroutine: resumed after null on the next frame, after WaitForSeconds once the time has
	/// passed, after WaitForEndOfFrame at the frame's end, after an AsyncOperation once it is done.
	/// </summary>
	class Routine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		int frame;
		float time;

		internal bool Ready() {
			object wait = routine.Current;
			if (wait is WaitForEndOfFrame)
				return true;
			if (frame >= Engine.frame)
				return false;
			if (wait is WaitForSeconds)
				return Time.time >= time + ((WaitForSeconds)wait).seconds;
			if (wait is AsyncOperation)
				return ((AsyncOperation)wait).isDone;
			return true;
		}

		internal void Step() {
			frame = Engine.frame;
			time = Time.time;
			if (!routine.MoveNext())
				Engine.routines.Remove(this);
		}
	}
}
