// Stand-in for the Unity engine, which cannot be had here: the value types, components and
// services that the game's scripts call, with only the members they use.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector3 {
		public float x;
		public float y;
		public float z;
		
		public Vector3( float x, float y, float z ) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public static Vector3 operator +( Vector3 a, Vector3 b ) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		
		public static Vector3 operator *( Vector3 a, float d ) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
		
		public static float Dot( Vector3 a, Vector3 b ) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}
		
		public override string ToString() {
			return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
		}
	}
	
	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;
		
		public Quaternion( float x, float y, float z, float w ) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	}
	
	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;
		
		public Color( float r, float g, float b, float a ) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
	
	public class Transform : Component {
		private readonly List<Transform> children = new List<Transform>();
		
		private Transform parentTransform;
		
		/// <summary>
		/// This is a plain field here, so moving a parent leaves its children where they are,
		/// unlike Unity, where children move with their parent.
		/// </summary>
		public Vector3 position;
		
		public Quaternion rotation = Quaternion.identity;
		
		public Vector3 localScale = new Vector3(1, 1, 1);
		
		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
				
			}
		}
		
		public Transform GetChild( int index ) {
			return children[index];
		}
		
		// The unit z axis turned by rotation.
		public Vector3 forward {
			get {
				Quaternion q = rotation;
				return new Vector3(2 * (q.x * q.z + q.w * q.y), 2 * (q.y * q.z - q.w * q.x), 1 - 2 * (q.x * q.x + q.y * q.y));
			}
		}
	}
	
	public class Collider : Component {
	}
	
	public class Rigidbody : Component {
		public bool isKinematic;
		
		public bool useGravity = true;
		
		public Vector3 velocity;
	}
	
	public class AnimationClip : Object {
		public float length;
	}
	
	// A clip plays until its length has passed on the loop's clock.
	public class Animation : Component {
		private readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		
		private string playing;
		
		private float endTime;
		
		public AnimationClip clip;
		
		public bool isPlaying { get { return playing != null && Time.time < endTime; } }
		
		public void AddClip( AnimationClip clip, string newName ) {
			clips[newName] = clip;
		}
		
		/// <summary>
		/// A name that was never added throws KeyNotFoundException in this stub, whereas Unity's
		/// Play returns false.
		/// </summary>
		public void Play( string animation ) {
			playing = animation;
			endTime = Time.time + clips[animation].length;
		}
		
		public void Stop() {
			playing = null;
		}
		
		public bool IsPlaying( string name ) {
			return isPlaying && playing == name;
		}
	}
	
	public class AudioClip : Object {
	}
	
	public enum AudioRolloffMode {
		Logarithmic,
		Linear
	}
	
	public class AudioSource : Component {
		public AudioClip clip;
		
		/// <summary>
		/// This stub never acts on playOnAwake: isPlaying starts false, unlike Unity, which plays
		/// such a source's clip when it awakes.
		/// </summary>
		public bool playOnAwake = true;
		
		public bool loop;
		
		public AudioRolloffMode rolloffMode;
		
		public float volume = 1;
		
		public bool isPlaying;
		
		public void Play() {
			isPlaying = true;
		}
		
		public void Stop() {
			isPlaying = false;
		}
	}
	
	public class AudioListener : Component {
		public static float volume = 1;
	}
	
	public class Sprite : Object {
	}
	
	// Kept in memory for the life of the process.
	public static class PlayerPrefs {
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		
		public static bool HasKey( string key ) {
			return values.ContainsKey(key);
		}
		
		public static int GetInt( string key ) {
			return values.TryGetValue(key, out object value) ? (int)value : 0;
		}
		
		public static void SetInt( string key, int value ) {
			values[key] = value;
		}
		
		public static string GetString( string key ) {
			return values.TryGetValue(key, out object value) ? (string)value : "";
		}
		
		public static void SetString( string key, string value ) {
			values[key] = value;
		}
		
		public static void DeleteAll() {
			values.Clear();
		}
	}
	
	public static class Time {
		/// <summary>
		/// Fixed and writable here, while Unity's deltaTime is read-only and set by the engine each
		/// frame.
		/// </summary>
		public static float deltaTime = 0.02f;
		
		public static float time;
	}
	
	public static class Mathf {
		public static float Round( float f ) {
			return (float)Math.Round(f);
		}
	}
	
	public static class Debug {
		public static void Log( object message ) {
			Console.WriteLine(message);
		}
	}
	
	// There is no other scene file, browser or process to leave here: each call prints and
	// records what was asked.
	public static class Application {
		public static readonly List<string> Requests = new List<string>();
		
		private static void Request( string request ) {
			Console.WriteLine(request);
			Requests.Add(request);
		}
		
		public static void LoadLevel( string name ) {
			Request("LoadLevel " + name);
		}
		
		public static void OpenURL( string url ) {
			Request("OpenURL " + url);
		}
		
		public static void Quit() {
			Request("Quit");
		}
	}
}
