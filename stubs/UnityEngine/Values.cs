// A stand-in for the Unity engine: values, maths, the log, saved settings, JSON and the assets.
using System.Text.Json;

namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;

		public static Vector2 zero => new Vector2(0, 0);

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public static Vector3 zero => new Vector3(0, 0, 0);

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public enum TextAnchor { UpperLeft, MiddleCenter }

	public static class Mathf {
		public static float Pow(float f, float p) => (float)Math.Pow(f, p);

		public static float Sqrt(float f) => (float)Math.Sqrt(f);
	}

	public static class Random {
		private static System.Random random = new System.Random();

		//max is left out
		public static int Range(int min, int max) => random.Next(min, max);
	}

	//the engine's log, not the game's screen
	public static class Debug {
		public static void Log(object message){
			Console.Error.WriteLine(message);
		}
	}

	//kept in memory
	public static class PlayerPrefs {
		private static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int value ? value : 0;

		public static void SetInt(string key, int value) => prefs[key] = value;

		public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";

		public static void SetString(string key, string value) => prefs[key] = value;

		public static void DeleteKey(string key) => prefs.Remove(key);

		public static void DeleteAll() => prefs.Clear();
	}

	//the public fields of [Serializable] classes
	public static class JsonUtility {
		/// <summary>
		/// [Serializable] is not checked here, and public properties are written too, whereas
		/// Unity's JsonUtility writes only serializable fields.
		/// </summary>
		private static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
	}

	//the art is not here: a blank placeholder named by its path
	public static class Resources {
		/// <summary>
		/// Unity gives null for a path with no asset, but in this stub every path gives an object.
		/// </summary>
		public static T Load<T>(string path) where T : Object, new() => new T { name = path };
	}

	public class Sprite : Object {
	}

	public class Font : Object {
	}

	public class RuntimeAnimatorController : Object {
	}
}
