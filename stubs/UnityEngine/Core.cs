// Stand-in for the Unity engine, which cannot be had here: the objects and components that the
// game's scripts call, and the smallest loop that plays the engine's part (Awake, Start,
// FixedUpdate, Invoke timing, SendMessage). There is no rendering, collision detection or
// serialization; trigger messages come from whoever plays the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		
		public static implicit operator bool( Object o ) {
			return o != null;
		}
		
		// Only components are destroyed here: the component is taken off its GameObject.
		public static void Destroy( Object obj ) {
			Component component = (Component)obj;
			component.gameObject.components.Remove(component);
		}
	}
	
	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		
		public string tag = "Untagged";
		
		public bool activeSelf { get; private set; } = true;
		
		public GameObject( string name ) {
			this.name = name;
			AddComponent(typeof(Transform));
			Engine.Objects.Add(this);
		}
		
		public bool active {
			get { return activeSelf; }
			set { activeSelf = value; }
		}
		
		public void SetActive( bool value ) {
			activeSelf = value;
		}
		
		public bool CompareTag( string tag ) {
			return this.tag == tag;
		}
		
		public Component AddComponent( Type componentType ) {
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		
		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}
		
		public Component GetComponent( Type type ) {
			return components.FirstOrDefault(type.IsInstanceOfType);
		}
		
		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}
		
		public T[] GetComponents<T>() where T : Component {
			return components.OfType<T>().ToArray();
		}
		
		public Transform transform { get { return GetComponent<Transform>(); } }
		
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		
		public Animation animation { get { return GetComponent<Animation>(); } }
		
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		
		// Calls the method of that name on each component that has one.
		public void SendMessage( string methodName, object value = null ) {
			foreach (Component component in components.ToList()) {
				Engine.Call(component, methodName, value);
			}
		}
		
		public static GameObject Find( string name ) {
			return Engine.Objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}
		
		public static GameObject FindGameObjectWithTag( string tag ) {
			return Engine.Objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
		}
	}
	
	public class Component : Object {
		internal bool awoken;
		
		internal bool started;
		
		public GameObject gameObject { get; internal set; }
		
		public Transform transform { get { return gameObject.transform; } }
		
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		
		public Animation animation { get { return gameObject.animation; } }
		
		public AudioSource audio { get { return gameObject.audio; } }
		
		public bool CompareTag( string tag ) {
			return gameObject.CompareTag(tag);
		}
	}
	
	public class MonoBehaviour : Component {
		public void Invoke( string methodName, float time ) {
			InvokeRepeating(methodName, time, 0);
		}
		
		public void InvokeRepeating( string methodName, float time, float repeatRate ) {
			Engine.Invocations.Add(new Engine.Invocation { Target = this, Method = methodName, Due = Time.time + time, RepeatRate = repeatRate });
		}
		
		public void CancelInvoke( string methodName ) {
			Engine.Invocations.RemoveAll(i => i.Target == this && i.Method == methodName);
		}
	}
	
	// The engine's loop: the scene's objects, the clock and the pending Invoke calls.
	public static class Engine {
		public static readonly List<GameObject> Objects = new List<GameObject>();
		
		internal static readonly List<Invocation> Invocations = new List<Invocation>();
		
		internal class Invocation {
			public MonoBehaviour Target;
			public string Method;
			public float Due;
			public float RepeatRate;
		}
		
		// Clears the scene and the clock, for a new start.
		public static void Reset() {
			Objects.Clear();
			Invocations.Clear();
			Time.time = 0;
		}
		
		// Moves the clock on by the given time, in fixed steps.
		public static void Run( float seconds ) {
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) {
				Step();
			}
		}
		
		private static void Step() {
			Func<List<Component>> live = () => Objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
			List<Component> components = live();
			foreach (Component component in components.Where(c => !c.awoken)) {
				component.awoken = true;
				Call(component, "Awake");
			}
			
			foreach (Component component in components.Where(c => !c.started)) {
				component.started = true;
				Call(component, "Start");
			}
			
			components = live();
			foreach (Component component in components.Where(c => c.started)) {
				Call(component, "FixedUpdate");
			}
			
			foreach (Rigidbody body in components.OfType<Rigidbody>()) {
				body.transform.position += body.velocity * Time.deltaTime;
			}
			
			Time.time += Time.deltaTime;
			// Due calls run even on objects deactivated since they were asked for.
			foreach (Invocation invocation in Invocations.Where(i => i.Due <= Time.time).ToList()) {
				if (!Invocations.Contains(invocation)) {
					continue;
				}
				
				if (invocation.RepeatRate > 0) {
					invocation.Due += invocation.RepeatRate;
				} else {
					Invocations.Remove(invocation);
				}
				
				Call(invocation.Target, invocation.Method);
			}
		}
		
		internal static void Call( Component component, string methodName, object value = null ) {
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
				method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			
		}
	}
}
