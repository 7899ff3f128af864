// Stand-in for the game engine's object model (UnityEngine): objects, game objects, components,
// scripts and transforms, with the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool Dead { get { return destroyed; } }

		static bool Gone(Object o) { return (object)o == null || o.Dead; }

		// A destroyed object equals null, as in the engine.
		public static implicit operator bool(Object o) { return !Gone(o); }
		public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override string ToString() { return name; }

		// Takes effect at the end of the frame, or t seconds later.
		public static void Destroy(Object obj, float t = 0) { Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			Component component = obj as Component;
			obj.destroyed = true;
			if (component != null)
				component.gameObject.components.Remove(component);
			else
			{
				Transform t = ((GameObject)obj).transform;
				foreach (Transform child in t.children.ToArray())
					DestroyNow(child.gameObject);
				if ((object)t.parentTransform != null)
					t.parentTransform.children.Remove(t);
				GameObject.all.Remove((GameObject)obj);
			}
		}

		public static void DontDestroyOnLoad(Object target) { GameObjectOf(target).kept = true; }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (GameObject go in GameObject.Live())
				found.AddRange(go.components.FindAll(type.IsInstanceOfType));
			return Typed(type, found);
		}

		internal static Component[] Typed(Type type, List<Component> found)
		{
			Array result = Array.CreateInstance(type, found.Count);
			Array.Copy(found.ToArray(), result, found.Count);
			return (Component[])result;
		}

		// Clones the object with its children and components, wakes the clone and returns the same
		// kind of object it was given.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = GameObjectOf(original);
			GameObject copy = source.Clone(null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Wake();
			if (original is GameObject)
				return copy;
			return copy.components[source.components.IndexOf((Component)original)];
		}

		internal static GameObject GameObjectOf(Object o) { return o as GameObject ?? ((Component)o).gameObject; }
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		/// <summary>
		/// Any string is taken as a tag here, where Unity throws for a tag that is not defined in
		/// the project.
		/// </summary>
		public string tag = "Untagged";
		public bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			AddComponent(typeof(Transform));
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		// Active itself and under active parents, and not destroyed.
		internal bool live { get { return !destroyed && active && ((object)transform.parentTransform == null || transform.parentTransform.gameObject.live); } }

		internal static List<GameObject> Live() { return all.FindAll(go => go.live); }

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.type) == null)
					AddComponent(required.type);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			// Awake runs here even on an inactive object, where Unity waits until the object
			// becomes active; during a level build it waits for Engine.Load.
			if (!Engine.building)
				c.Wake();
			return c;
		}

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					((MonoBehaviour)c).Send(methodName, value);
		}

		/// <summary>
		/// Only an exact name matches here, where Unity also accepts a slash-separated path through
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Live().Find(go => go.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Live().Find(go => go.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Live().FindAll(go => go.tag == tag).ToArray(); }

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			for (int i = 1; i < components.Count; i++)
				copy.components.Add(components[i].Copy(copy));
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Clone(copy.transform);
			return copy;
		}

		internal void Wake()
		{
			foreach (Component c in components.ToArray())
				c.Wake();
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Wake();
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public override string name { get { return go.name; } set { go.name = value; } }
		internal override bool Dead { get { return destroyed || go.destroyed; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }

		// This object's and its active descendants' components of the type.
		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(transform, type, found);
			return Typed(type, found);
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return (T[])GetComponentsInChildren(typeof(T)); }

		static void Collect(Transform t, Type type, List<Component> found)
		{
			if (!t.gameObject.live)
				return;
			found.AddRange(t.gameObject.components.FindAll(type.IsInstanceOfType));
			foreach (Transform child in t.children)
				Collect(child, type, found);
		}

		internal Component Copy(GameObject to)
		{
			// MemberwiseClone copies fields shallowly, so a field pointing at the original's own
			// children or components still points at them in the copy, where Unity's Instantiate
			// redirects such references to the clone.
			Component c = (Component)MemberwiseClone();
			c.go = to;
			if (c is MonoBehaviour)
				((MonoBehaviour)c).awoken = ((MonoBehaviour)c).started = false;
			return c;
		}

		internal virtual void Wake() { }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		static Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }

		internal override void Wake()
		{
			if (awoken)
				return;
			awoken = true;
			Send("Awake", null);
		}

		// Calls the named method, whatever its access, with the argument when it takes one; a
		// script that throws is reported on standard error.
		internal void Send(string method, object arg)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(GetType(), method);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try
			{
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(GetType().Name + "." + method + ": " + e.InnerException);
			}
		}
	}

	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if ((object)parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if ((object)value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return (object)parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = (object)parentTransform == null ? value : parentTransform.rotation.Inverse() * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return (object)parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = ((object)parentTransform == null ? value : parentTransform.rotation.Inverse() * value).Normalized(); }
		}

		public Matrix4x4 localToWorldMatrix { get { return new Matrix4x4(position, rotation); } }
		public Matrix4x4 worldToLocalMatrix { get { return new Matrix4x4(rotation.Inverse() * (Vector3.zero - position), rotation.Inverse()); } }

		// Moves along and turns about the object's own axes.
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type type;

		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public enum SendMessageOptions { DontRequireReceiver }
}
