// A stand-in for the Unity engine: objects, game objects and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model. Object keeps a destroyed flag that makes == and bool treat it
	/// as null, and GameObject holds a component list with its Transform added first. Scripts
	/// receive messages through reflection in Call, which Engine uses for Awake, Start, Update and
	/// OnGUI.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destroyed;
		internal bool keepOnLoad;

		static bool Alive (Object o) { return (object)o != null && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return Alive(o); }
		public override string ToString () { return name; }

		// Destroy takes effect at the end of the frame.
		public static void Destroy (Object o) { if (Alive(o)) Engine.toDestroy.Add(o); }
		public static void DontDestroyOnLoad (Object o) { if (Alive(o)) o.keepOnLoad = true; }

		// An active deep copy at the root, named "X(Clone)".
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Throws here when given a component; Unity clones that component's object and returns
			// the copy's component.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.SetActiveRecursively(true);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject (string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			Attach(new Transform());
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		// As in Unity 3.x, an object's own flag decides, whatever its parents' flags are.
		internal bool live { get { return active && !destroyed; } }
		public bool CompareTag (string t) { return tag == t; }

		public Component GetComponent (string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public Component GetComponent (Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponents (Type type) { return components.Where(c => type.IsInstanceOfType(c)).ToArray(); }

		// Calls the method on every script of this object that has it.
		public void SendMessage (string method, object value)
		{
			// A method missing on every script is skipped silently; Unity's SendMessage logs an
			// error when nothing receives it.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(method, value == null ? new object[0] : new[] { value });
		}

		public Component AddComponent (string type)
		{
			Type t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types).FirstOrDefault(x => x.Name == type && typeof(Component).IsAssignableFrom(x));
			if (t == null) { Console.Error.WriteLine("AddComponent asking for invalid component type " + type); return null; }
			return AddComponent(t);
		}
		public Component AddComponent (Type type) { return Attach((Component)Activator.CreateInstance(type)); }
		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		static Type[] Types (Assembly a)
		{
			try { return a.GetTypes(); } catch (ReflectionTypeLoadException) { return new Type[0]; }
		}

		Component Attach (Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.Awaken((MonoBehaviour)c);
			return c;
		}

		public void SetActiveRecursively (bool state)
		{
			active = state;
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
		}

		public static GameObject Find (string path)
		{
			bool anchored = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			return Engine.objects.FirstOrDefault(o => o.live && o.PathEndsWith(parts, anchored));
		}

		/// <summary>
		/// A tag nobody uses gives null here, unlike Unity, which throws for a tag not defined in
		/// its tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string t) { return Engine.objects.FirstOrDefault(o => o.live && o.tag == t); }

		bool PathEndsWith (string[] parts, bool anchored)
		{
			Transform t = transform;
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.gameObject.name != parts[i]) return false;
			return !anchored || t == null;
		}

		internal GameObject Copy (Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Skip(1)) copy.Attach(c.Clone());
			foreach (Transform child in transform.children.ToList()) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Collider collider { get { return gameObject.collider; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public string tag { get { return gameObject.tag; } }
		public new string name { get { return gameObject.name; } }
		public bool CompareTag (string t) { return gameObject.CompareTag(t); }
		public Component GetComponent (string type) { return gameObject.GetComponent(type); }
		public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
		internal virtual Component Clone () { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal List<IEnumerator> coroutines = new List<IEnumerator>();

		public static void print (object message) { Console.WriteLine(message); }

		// Runs to the first yield now; the frame loop resumes it.
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext()) coroutines.Add(routine);
			// Always null here, while Unity returns a Coroutine object.
			return null;
		}

		internal override Component Clone ()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone();
			copy.started = false;
			copy.coroutines = new List<IEnumerator>();
			return copy;
		}

		internal void Call (string method, params object[] args)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null || m.GetParameters().Length != args.Length) return;
			try { m.Invoke(this, args); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(GetType().Name + "." + method + ": " + e.InnerException); }
		}
	}

	public class Coroutine { }
}
