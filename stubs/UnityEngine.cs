// A stand-in of the Unity engine, its Android bridge and the analytics service, which can't be had
// here: only the members that the game, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class MonoBehaviour {

		public void SendMessage (string methodName, object value = null) {
			// A missing method makes GetMethod give null and Invoke throw here, whereas Unity only
			// logs an error.
			GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke (this, value == null ? null : new[] { value });
		}
	}

	public class GameObject {

		public GameObject (string name) { }

		public T AddComponent<T> () where T : MonoBehaviour {
			return Activator.CreateInstance<T> ();
		}
	}

	public static class PlayerPrefs {

		const string kFile = "PlayerPrefs.txt";
		static Dictionary<string, string> mPrefs = File.Exists (kFile) ? File.ReadAllLines (kFile).Select (line => line.Split ('=', 2)).ToDictionary (pref => pref [0], pref => pref [1]) : new Dictionary<string, string> ();

		public static bool HasKey (string key) { return mPrefs.ContainsKey (key); }
		/// <summary>
		/// A missing key throws here, unlike Unity, which returns 0.
		/// </summary>
		public static float GetFloat (string key) { return float.Parse (mPrefs [key], CultureInfo.InvariantCulture); }
		public static void SetFloat (string key, float value) { mPrefs [key] = value.ToString (CultureInfo.InvariantCulture); }
		public static string GetString (string key, string defaultValue) { return mPrefs.GetValueOrDefault (key, defaultValue); }
		public static void SetString (string key, string value) { mPrefs [key] = value; }
		public static void Save () { File.WriteAllLines (kFile, mPrefs.Select (pref => pref.Key + "=" + pref.Value)); }
	}

	public static class Debug {

		public static void Log (object message) { Console.WriteLine (message); }
	}

	// The activity: its calls go to the console and to calls.
	public class AndroidJavaObject : IDisposable {

		public static List<string> calls = new List<string> ();

		/// <summary>
		/// Ignores fieldName and returns a fresh object, not a Java field's value.
		/// </summary>
		public T GetStatic<T> (string fieldName) { return (T)(object)new AndroidJavaObject (); }

		public void Call (string methodName, params object[] args) {
			string call = methodName + "(" + string.Join (", ", args) + ")";
			Console.WriteLine (call);
			calls.Add (call);
		}

		public void Dispose () { }
	}

	public class AndroidJavaClass : AndroidJavaObject {

		public AndroidJavaClass (string className) { }
	}

	public enum RuntimePlatform { Android }

	public static class Application {

		public static RuntimePlatform platform = RuntimePlatform.Android;
	}

	// The clock and the keyboard: set for each frame.
	public static class Time {

		public static float deltaTime;
	}

	public enum KeyCode { None, Escape, Home }

	public static class Input {

		public static KeyCode keyPressed;

		public static bool GetKeyDown (KeyCode key) { return key == keyPressed; }
	}
}
