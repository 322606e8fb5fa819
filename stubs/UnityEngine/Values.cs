// Stand-in for the Unity engine's small types and services that the game's scripts call: vectors,
// colours, maths, random numbers, time, logging, input, the camera, URLs and yield instructions.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0f) {
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public override string ToString() {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	/// <summary>Keeps the Euler angles it was made from.</summary>
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red {
			get { return new Color(1f, 0f, 0f, 1f); }
		}

		public static Color black {
			get { return new Color(0f, 0f, 0f, 1f); }
		}

		public override string ToString() {
			if (Equals(red)) {
				return "red";
			}
			return Equals(black) ? "black" : "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public static class Mathf {
		public static int FloorToInt(float f) {
			return (int)Math.Floor(f);
		}
	}

	public static class Random {
		internal static System.Random source = new System.Random();

		public static float value {
			get { return (float)source.NextDouble(); }
		}

		/// <summary>The int range excludes max.</summary>
		public static int Range(int min, int max) {
			return min < max ? source.Next(min, max) : min;
		}

		public static float Range(float min, float max) {
			return min + (float)source.NextDouble() * (max - min);
		}
	}

	public static class Time {
		public static float deltaTime {
			get { return Engine.Step; }
		}

		public static float realtimeSinceStartup {
			get { return Engine.time; }
		}
	}

	/// <summary>Writes to standard error.</summary>
	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.Error.WriteLine("error: " + message);
		}
	}

	public static class Input {
		public static Vector3 mousePosition {
			get { return new Vector3(); }
		}
	}

	public class Camera : Behaviour {
		public static Camera main { get; } = new Camera();

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return position;
		}
	}

	public static class Application {
		/// <summary>Nothing opens here: the address is printed.</summary>
		public static void OpenURL(string url) {
			Console.WriteLine("open " + url);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}

	/// <summary>Sound clips are names only: nothing is played.</summary>
	public class AudioClip : Object {
		internal AudioClip(string name) {
			this.name = name;
		}
	}

	/// <summary>No sound: only whether it is playing.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake;
		public float volume = 1f;

		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	/// <summary>Art is not here: a sprite is a blank with a name.</summary>
	public class Sprite : Object {
		internal Sprite(string name) {
			this.name = name;
		}
	}

	/// <summary>Nothing is simulated, so no particle is ever alive.</summary>
	public class ParticleSystem : Component {
		public int particleCount {
			get { return 0; }
		}
	}
}
