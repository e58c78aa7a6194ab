// Stand-in for the Unity engine: objects, components, behaviours with their messages and coroutines, transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class HideInInspector : Attribute { }

	public class Object
	{
		string _name;
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T[] FindObjectsOfType<T>() where T : Component { return Host.Active().SelectMany(g => g.components.OfType<T>()).ToArray(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here; a component passed as the original fails the
			// cast, unlike Unity, which clones that component's GameObject and returns the
			// matching component.
			GameObject copy = ((GameObject)original).Clone(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.AwakeAll(copy);
			return copy;
		}

		public static void Destroy(Object o)
		{
			// Removal takes effect at once and sends no OnDestroy or OnDisable, unlike Unity,
			// which defers destruction to the end of the frame and sends those messages.
			Component c = o as Component;
			if (c != null)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			GameObject g = o as GameObject;
			if (g != null)
			{
				foreach (Transform t in g.transform.children.ToArray())
					Destroy(t.gameObject);
				if (g.transform.parent != null)
					g.transform.parent.children.Remove(g.transform);
				Host.objects.Remove(g);
				g.destroyed = true;
				foreach (Component gc in g.components)
					gc.destroyed = true;
			}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;
		bool active = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is sent, unlike Unity; turning an object on only awakens
			// the components that have not yet woken.
			active = value;
			if (value && activeInHierarchy)
				Host.AwakeAll(this);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy)
				Host.Awake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Host.TypeOf(className)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string className) { return GetComponent(Host.TypeOf(className)); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
		public GameObject gameObject { get { return this; } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public void SendMessage(string method, object value) { Send(method, new object[] { value }); }
		public void SendMessage(string method) { Send(method, new object[0]); }
		void Send(string method, object[] args)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				b.Call(method, args);
		}

		/// <summary>
		/// Matches the bare name only; Unity also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name) { return Host.Active().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Host.Active().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Active().Where(g => g.tag == tag).ToArray(); }

		internal GameObject Clone(Transform parent)
		{
			// The copy keeps the original's name, unlike Unity, which appends (Clone).
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Skip(1))
			{
				// Fields are copied shallowly, so references to objects inside the copied
				// hierarchy still point at the originals, unlike Unity, which redirects them to
				// the copies.
				Component cc = c.Copy();
				cc.gameObject = copy;
				copy.components.Add(cc);
			}
			foreach (Transform t in transform.children)
				t.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string className) { return gameObject.GetComponent(className); }
		public void SendMessage(string method, object value) { gameObject.SendMessage(method, value); }
		public void SendMessage(string method) { gameObject.SendMessage(method); }
		internal Component Copy()
		{
			Component c = (Component)MemberwiseClone();
			c.Copied();
			return c;
		}
		internal virtual void Copied() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal string name;
		internal float wakeAt;
		internal MonoBehaviour owner;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal override void Copied() { awoken = started = false; }

		internal bool Has(string method) { return Find(method, -1) != null; }

		MethodInfo Find(string method, int args)
		{
			string key = GetType().FullName + "." + method + "/" + args;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && (args < 0 || x.GetParameters().Length == args));
				methods[key] = m;
			}
			return m;
		}

		internal object Call(string method, params object[] args)
		{
			MethodInfo m = Find(method, args.Length) ?? Find(method, 0);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string method) { return Host.StartCoroutine(this, (IEnumerator)Call(method), method); }
		public void StopCoroutine(string method) { Host.coroutines.RemoveAll(c => c.owner == this && c.name == method); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return _parent; }
			set
			{
				// Keeps the local position and rotation, so the world pose changes, unlike Unity,
				// where assigning parent keeps the world pose.
				if (_parent != null)
					_parent.children.Remove(this);
				_parent = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Transform GetChild(int index) { return children[index]; }

		internal Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, q = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(q.x / s.x, q.y / s.y, q.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}
}
