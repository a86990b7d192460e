// Stand-in for the Unity engine: objects, game objects and components. Unity itself can't be had here;
// these classes keep the object tree in memory and Host plays Unity's frame loop over them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed_;
		string name_ = "";

		public virtual string name
		{
			get { return name_; }
			set { name_ = value; }
		}

		// A destroyed object compares equal to null and tests false, as in Unity.
		static bool isNull(Object o)
		{
			return (object)o == null || o.destroyed_;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (isNull(a) || isNull(b)) {
				return isNull(a) && isNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !isNull(o);
		}

		public override bool Equals(object o)
		{
			return o == null ? isNull(this) : ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		// A copy of an asset such as a material.
		public static Object Instantiate(Object original)
		{
			return (Object)original.MemberwiseClone();
		}

		public static void Destroy(Object obj)
		{
			Host.destroyAtFrameEnd(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) {
				go.transform.root.gameObject.keepOnLoad_ = true;
			}
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.objects()) {
				if (go.activeInHierarchy) {
					foreach (Component c in go.components_) {
						if (type.IsInstanceOfType(c)) {
							found.Add(c);
						}
					}
				}
			}
			// An array of the asked type, so that callers may cast it with "as T[]".
			Array typed = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) {
				typed.SetValue(found[i], i);
			}
			return (Object[])typed;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}
	}

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components_ = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool keepOnLoad_;
		readonly Transform transform_;

		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform_ = new Transform();
			transform_.gameObject_ = this;
			components_.Add(transform_);
			Host.register(this);
		}

		public Transform transform
		{
			get { return transform_; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return activeSelf_; }
		}

		public bool activeInHierarchy
		{
			get {
				return activeSelf_ && !destroyed_
					&& (transform_.parent == null || transform_.parent.gameObject.activeInHierarchy);
			}
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			activeSelf_ = value;
			Host.refreshActive(this);
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (Transform t in transform_.GetComponentsInChildren<Transform>(true)) {
				t.gameObject.activeSelf_ = value;
			}
			Host.refreshActive(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject_ = this;
			Serializer.fillDefaults(c);
			components_.Add(c);
			Host.attach(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return transform_.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return transform_.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return transform_.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return transform_.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return transform_.GetComponentsInChildren<T>(includeInactive);
		}

		// Active objects only, by name or by a "root/child" path.
		public static GameObject Find(string name)
		{
			string[] parts = name.Split(new char[] { '/' }, 2);
			foreach (GameObject go in Host.objects()) {
				if (go.name != parts[0] || !go.activeInHierarchy) {
					continue;
				}
				if (parts.Length == 1) {
					return go;
				}
				Transform child = go.transform.FindChild(parts[1]);
				if (child != null && child.gameObject.activeInHierarchy) {
					return child.gameObject;
				}
			}
			return null;
		}
	}

	public partial class Component : Object
	{
		internal GameObject gameObject_;

		public GameObject gameObject
		{
			get { return gameObject_; }
		}

		public Transform transform
		{
			get { return gameObject_.transform; }
		}

		public override string name
		{
			get { return gameObject_.name; }
			set { gameObject_.name = value; }
		}

		// Calls the method of that name on every behaviour of this object, public or private, as Unity does.
		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) {
				Host.send(b, methodName);
			}
		}

		public T GetComponent<T>()
		{
			foreach (Component c in gameObject_.components_) {
				if (c is T && !c.destroyed_) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in gameObject_.components_) {
				if (c is T && !c.destroyed_) {
					found.Add((T)(object)c);
				}
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : default(T);
		}

		// This object first, then its children depth first.
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			collect(transform, includeInactive, found);
			return found.ToArray();
		}

		static void collect<T>(Transform t, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) {
				return;
			}
			found.AddRange(t.GetComponents<T>());
			foreach (Transform child in t.children_.ToArray()) {
				collect(child, includeInactive, found);
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children_ = new List<Transform>();
		Transform parent_;

		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parent_; }
			set {
				if (parent_ != null) {
					parent_.children_.Remove(this);
				}
				parent_ = value;
				if (value != null) {
					value.children_.Add(this);
				}
				Host.refreshActive(gameObject);
			}
		}

		public Transform root
		{
			get { return parent_ == null ? this : parent_.root; }
		}

		public Vector3 position
		{
			get { return parent_ == null ? localPosition : parent_.position + localPosition; }
			set { localPosition = parent_ == null ? value : value - parent_.position; }
		}

		public int childCount
		{
			get { return children_.Count; }
		}

		public int GetChildCount()
		{
			return children_.Count;
		}

		public Transform GetChild(int index)
		{
			return children_[index];
		}

		// A direct child by name, or a "child/grandchild" path.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children_.Find(c => c.name == part);
				if (t == null) {
					return null;
				}
			}
			return t;
		}

		public Transform FindChild(string path)
		{
			return Find(path);
		}

		public IEnumerator GetEnumerator()
		{
			return children_.ToArray().GetEnumerator();
		}
	}

	public class Behaviour : Component
	{
		internal bool enabled_ = true;

		public bool enabled
		{
			get { return enabled_; }
			set {
				enabled_ = value;
				Host.refreshActive(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken_;
		internal bool live_;
		internal bool started_;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.startCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Host.findMethod(GetType(), methodName);
			return Host.startCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Host.stopCoroutines(this, methodName);
		}
	}

	// Unity's serializer: a component's serialized fields of plain [Serializable] classes, arrays, lists
	// and strings are never null in a scene; it builds them empty.
	static class Serializer
	{
		internal static void fillDefaults(object obj)
		{
			fill(obj, 0);
		}

		static void fill(object obj, int depth)
		{
			if (depth > 6) {
				return;
			}
			for (Type t = obj.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						&& !f.IsNotSerialized && !f.IsInitOnly;
					if (serialized && f.GetValue(obj) == null) {
						object value = create(f.FieldType, depth);
						if (value != null) {
							f.SetValue(obj, value);
						}
					}
				}
			}
		}

		static object create(Type type, int depth)
		{
			if (type == typeof(string)) {
				return "";
			}
			if (type.IsArray) {
				return Array.CreateInstance(type.GetElementType(), 0);
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				return Activator.CreateInstance(type);
			}
			if (type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null) {
				object value = Activator.CreateInstance(type);
				fill(value, depth + 1);
				return value;
			}
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string name)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
