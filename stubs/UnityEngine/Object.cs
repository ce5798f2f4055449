// Plain stand-in for the Unity engine, which is not rebuilt here: the objects, components and
// behaviours that the game's scripts use, with only the members that they call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object exists) {
			return exists != null && !exists.destroyed;
		}

		/// <summary>
		/// The live objects of that type on active GameObjects, in an array of that element type.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject gameObject in Engine.objects) {
				if (!gameObject.activeSelf)
					continue;
				if (type.IsInstanceOfType(gameObject))
					found.Add(gameObject);
				foreach (Component component in gameObject.components)
					if (type.IsInstanceOfType(component))
						found.Add(component);
			}
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}

		public static Object FindObjectOfType(Type type) {
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Takes effect at the end of the frame, or before the next scene load.
		/// </summary>
		public static void Destroy(Object obj) {
			Engine.toDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public bool activeSelf {
			get { return active; }
		}

		/// <summary>
		/// Sends OnEnable or OnDisable when the state changes. Deactivation ends the object's coroutines.
		/// </summary>
		public void SetActive(bool value) {
			if (active == value)
				return;
			active = value;
			if (!value)
				Engine.routines.RemoveAll(routine => routine.owner.gameObject == this);
			foreach (Component component in components.ToArray())
				if (component is MonoBehaviour)
					Engine.Send((MonoBehaviour)component, value ? "OnEnable" : "OnDisable");
		}

		/// <summary>
		/// OnEnable comes at once on an active object, except while a scene is built: then it comes
		/// once the whole scene stands.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (active && !Engine.building && component is MonoBehaviour)
				Engine.Send(component as MonoBehaviour, "OnEnable");
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components)
				if (component is T)
					return (T)component;
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.StartRoutine(this, routine);
		}

		public void StartCoroutine(string methodName, object value) {
			MethodInfo method = GetType().GetMethod(methodName, Engine.anyInstance);
			StartCoroutine((IEnumerator)method.Invoke(this, new object[] { value }));
		}
	}

	public class Transform : Component {
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = new Quaternion(0, 0, 0, 1);
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		/// <summary>
		/// Turns forward (+z) toward the point, with +y up.
		/// </summary>
		public void LookAt(Vector3 worldPosition) {
			Vector3 forward = worldPosition - position;
			double yaw = Math.Atan2(forward.x, forward.z) / 2;
			double pitch = -Math.Atan2(forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) / 2;
			rotation = new Quaternion((float)(Math.Cos(yaw) * Math.Sin(pitch)), (float)(Math.Sin(yaw) * Math.Cos(pitch)),
				(float)(-Math.Sin(yaw) * Math.Sin(pitch)), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
		}
	}
}
