// Stand-in for the Unity 4 engine (UnityEngine): the components, value types and static services the
// game's scripts call, as plain data. No rendering, sound or physics happens: the host reads what
// they hold and delivers contacts itself.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Rigidbody : Component {
		public bool isKinematic;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	}

	public class Collider : Behaviour {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
	}

	public class MeshCollider : Collider {
		public bool convex;
	}

	public class Collision {
		public Transform transform;
	}

	public class Renderer : Component {
		public Material material;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
	}

	public class AudioSource : Component {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public class Camera : Component {
		/// <summary>Screen pixels per world unit, the camera's fixed plain mapping.</summary>
		public const float PIXELS_PER_UNIT = 100;

		/// <summary>
		/// Here any Camera on an active object counts, and the first one made wins; Unity's
		/// Camera.main is the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return FindObjectOfType<Camera>(); } }

		/// <summary>
		/// A fixed 100 pixels a unit from the origin, ignoring the camera's position and the input
		/// z; Unity maps through the camera's position and projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return new Vector3(position.x / PIXELS_PER_UNIT, position.y / PIXELS_PER_UNIT, 0);
		}
	}

	public class Sprite : Object { }
	public class Texture : Object { }
	public class Material : Object { }

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute {
		public readonly string menuItem;
		public ContextMenu(string itemName) { menuItem = itemName; }
	}

	public enum KeyCode { Escape, Home }

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static bool multiTouchEnabled = true;

		public static bool GetMouseButtonDown(int button) { return button == 0 && EngineHost.mouseHeld && !EngineHost.mouseWasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !EngineHost.mouseHeld && EngineHost.mouseWasHeld; }
		public static bool GetKeyDown(KeyCode key) { return EngineHost.keyDown == key; }
	}

	public static class Application {
		public static int targetFrameRate = -1;
		/// <summary>Set by Quit; the host stops when it sees it.</summary>
		public static bool quitRequested { get; internal set; }
		public static void Quit() { quitRequested = true; }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		/// <summary>
		/// Only ints are kept, in memory, and they are lost when the run ends; Unity's PlayerPrefs
		/// also hold floats and strings and save them between runs.
		/// </summary>
		private static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static int GetInt(string key) { int value; return ints.TryGetValue(key, out value) ? value : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Random {
		private static System.Random random = new System.Random();
		/// <summary>The max is excluded.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
		/// <summary>
		/// The max is excluded here, unlike Unity's float Range, whose max is included.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180);
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		// As in Unity, vectors closer than 1e-5 are equal.
		public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString() { return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})"); }
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
		public static implicit operator Color32(Color c) {
			return new Color32((byte)Math.Round(c.r * 255), (byte)Math.Round(c.g * 255), (byte)Math.Round(c.b * 255), (byte)Math.Round(c.a * 255));
		}
		public override string ToString() { return FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"); }
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}
}

namespace UnityEngine.SocialPlatforms { }
