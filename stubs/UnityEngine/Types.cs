// Plain stand-in for the Unity engine, which is not rebuilt here: values, components and services
// that the game's scripts call. The browser, the device's movie player and the analytics service
// only print what they are handed.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString() {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point) {
			Vector3 axis = new Vector3(rotation.x, rotation.y, rotation.z);
			Vector3 twice = Vector3.Cross(axis, point) * 2;
			return point + twice * rotation.w + Vector3.Cross(axis, twice);
		}
	}

	public struct Color {
		public static Color black {
			get { return new Color(); }
		}
	}

	public enum ForceMode { Force }
	public enum ScreenOrientation { Portrait, LandscapeLeft }
	public enum FullScreenMovieControlMode { Full, CancelOnInput }

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}

	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) { }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, int> parameters = new Dictionary<string, int>();

		public void SetInteger(string name, int value) {
			parameters[name] = value;
		}

		public int GetInteger(string name) {
			int value;
			parameters.TryGetValue(name, out value);
			return value;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity { get; set; }

		/// <summary>
		/// ForceMode.Force over one physics step of 0.02 s, on a body of mass 1.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) {
			// The mode is ignored and the velocity changes at once, unlike Unity, which applies a
			// force during the next physics step.
			velocity += force * 0.02f;
		}
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Returns the first camera on any active object, unlike Unity, which returns only an
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main {
			get { return (Camera)Object.FindObjectOfType(typeof(Camera)); }
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static int GetInt(string key) {
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void DeleteAll() {
			values.Clear();
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL: " + url);
		}

		public static void LoadLevel(string name) {
			if (Engine.Exists(name))
				Engine.Load(name);
		}

		/// <summary>
		/// progress becomes 0.9 on the next frame; once allowSceneActivation holds, the frame after
		/// loads the scene. A scene that was never registered never loads.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name) {
			AsyncOperation load = new AsyncOperation { sceneName = name };
			if (Engine.Exists(name))
				Engine.loads.Add(load);
			return load;
		}
	}

	public class AsyncOperation {
		internal string sceneName;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen {
		public static ScreenOrientation orientation { get; set; }
	}

	public static class Handheld {
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) {
			Console.WriteLine("PlayFullScreenMovie: " + path + " " + controlMode);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static AsyncOperation LoadSceneAsync(string sceneName) {
			return Application.LoadLevelAsync(sceneName);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text { get; set; }
	}
}

namespace UnityEngine.Analytics {
	public static class Analytics {
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			string line = "CustomEvent: " + customEventName;
			foreach (KeyValuePair<string, object> entry in eventData)
				line += " " + entry.Key + "=" + entry.Value;
			Console.WriteLine(line);
		}
	}
}
