// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, Transform): Unity can't
// be had here. Objects live in one scene that EngineHost steps frame by frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		// A destroyed object compares equal to null and converts to false, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static Object Instantiate(Object original)
		{
			return Instantiate(original, null);
		}

		/// <summary>
		/// The rotation is ignored here; Unity applies it to the clone.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Instantiate(original, (Vector3?)position);
		}

		// The clone stays asleep, as an asset, until its fields are copied and placed.
		static GameObject Instantiate(Object original, Vector3? position)
		{
			GameObject source = original as GameObject;
			// Unity also clones a component, with its whole object, or an asset; here anything but
			// a GameObject throws.
			if (source == null) throw new ArgumentException("Instantiate: only GameObjects are cloned here");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			clone.name = source.name + "(Clone)";
			if (position.HasValue) clone.transform.position = position.Value;
			clone.asset = false;
			clone.AwakeTree();
			return clone;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.asset = map.Count == 0;
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				made.gameObject = copy;
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, map).transform.SetParentLocal(copy.transform);
			return copy;
		}

		// Copies the serialized (public or [SerializeField]) fields; references into the original
		// hierarchy point into the clone.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Values that are not Unity objects, such as lists or [Serializable] class
					// instances, are shared with the original here, where Unity's clone gets its
					// own copy.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null && map.ContainsKey(o)) return map[o];
			Object[] array = value as Object[];
			if (array == null) return value;
			Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
			for (int i = 0; i < array.Length; ++i) copy.SetValue(Remap(array[i], map), i);
			return copy;
		}

		/// <summary>
		/// Destruction is immediate here and no OnDisable or OnDestroy runs; Unity destroys at the
		/// end of the frame and calls OnDestroy.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) go.DestroyTree();
			else if (c is Transform) c.gameObject.DestroyTree();
			else if (c != null) { c.gameObject.components.Remove(c); c.destroyed = true; }
			else obj.destroyed = true;
		}

		public static void DestroyObject(Object obj) { Destroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Only components are collected, so FindObjectsOfType&lt;GameObject&gt;() gives an empty
		/// array here, unlike Unity.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in EngineHost.scene)
				if (go.live)
					foreach (Component c in go.components)
						if (c is T) found.Add((T)(object)c);
			return found.ToArray();
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool kept;
		internal bool asset;
		Transform _transform;

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform.gameObject = this;
			components.Add(_transform);
			EngineHost.scene.Add(this);
		}

		public GameObject() : this("New Game Object") { }

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public bool active
		{
			get { return activeSelf; }
			set { SetActive(value); }
		}

		internal bool activeInHierarchy
		{
			get { return activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool isAsset
		{
			get { return asset || (_transform.parent != null && _transform.parent.gameObject.isAsset); }
		}

		// Live objects are the ones the frame loop, hit tests and searches see.
		internal bool live { get { return !destroyed && !isAsset && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is sent here; Unity sends them to the object's behaviours
			// when its activity changes.
			activeSelf = value;
			if (value) AwakeTree();
		}

		public void SetActiveRecursively(bool value)
		{
			activeSelf = value;
			foreach (Transform child in _transform.children.ToArray())
				child.gameObject.SetActiveRecursively(value);
			if (value) AwakeTree();
		}

		// Awake runs once, when a behaviour first sits on a live object.
		internal void AwakeTree()
		{
			if (!live) return;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null) b.AwakeOnce();
			}
			foreach (Transform child in _transform.children.ToArray())
				child.gameObject.AwakeTree();
		}

		internal void DestroyTree()
		{
			foreach (Transform child in _transform.children.ToArray())
				child.gameObject.DestroyTree();
			if (_transform.parent != null) _transform.parent.children.Remove(_transform);
			foreach (Component c in components) c.destroyed = true;
			destroyed = true;
			EngineHost.scene.Remove(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string className)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in assembly.GetTypes())
					if (t.Name == className && typeof(Component).IsAssignableFrom(t))
						return AddComponent(t);
			throw new ArgumentException("AddComponent: no component class " + className);
		}

		Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(require.m_Type) == null) AddComponent(require.m_Type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && live) b.AwakeOnce();
			return c;
		}

		Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		// As Unity's default, only objects active in the hierarchy are searched.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			CollectInChildren(found);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> found) where T : Component
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components)
				if (c is T) found.Add((T)c);
			foreach (Transform child in _transform.children)
				child.gameObject.CollectInChildren(found);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		// Calls every behaviour's method of that name, public or not, with the value or, for a
		// method without parameters, without it.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			// An inactive object still receives the message here; Unity sends none to inactive
			// objects.
			if (destroyed) return;
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = Messages.Find(c.GetType(), methodName, value);
				if (m == null) continue;
				received = true;
				EngineHost.Call(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	static class Messages
	{
		static Dictionary<string, MethodInfo[]> cache = new Dictionary<string, MethodInfo[]>();

		internal static MethodInfo Find(Type type, string methodName, object value)
		{
			string key = type.FullName + ":" + methodName;
			MethodInfo[] methods;
			if (!cache.TryGetValue(key, out methods))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == methodName && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
							list.Add(m);
				methods = cache[key] = list.ToArray();
			}
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 1 && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value))) return m;
			}
			foreach (MethodInfo m in methods)
				if (m.GetParameters().Length == 0) return m;
			return null;
		}
	}

	public class Component : Object
	{
		GameObject _gameObject;

		public GameObject gameObject
		{
			get { return _gameObject; }
			internal set { _gameObject = value; }
		}
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
		public Transform transform { get { return _gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool active { get { return _gameObject.active; } set { _gameObject.active = value; } }

		public T GetComponent<T>() where T : Component { return _gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return _gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type;
		public RequireComponent(Type type) { m_Type = type; }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;
		internal List<Transform> children = new List<Transform>();
		Transform _parent;

		// Rotation is kept but not applied: the game only moves and scales.
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set
			{
				if (_parent == null) { localPosition = value; return; }
				Vector3 scale = _parent.lossyScale, d = value - _parent.position;
				localPosition = new Vector3(scale.x == 0 ? 0 : d.x / scale.x, scale.y == 0 ? 0 : d.y / scale.y, scale.z == 0 ? 0 : d.z / scale.z);
			}
		}

		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		// Like Unity, a new parent keeps the world position.
		public Transform parent
		{
			get { return _parent; }
			set { Vector3 world = position; SetParentLocal(value); position = world; }
		}

		internal void SetParentLocal(Transform value)
		{
			if (_parent != null) _parent.children.Remove(this);
			_parent = value;
			if (_parent != null) _parent.children.Add(this);
			gameObject.AwakeTree();
		}

		/// <summary>
		/// Matches only a direct child by its exact name; Unity's FindChild also follows a path
		/// such as "a/b".
		/// </summary>
		public Transform FindChild(string childName)
		{
			foreach (Transform child in children)
				if (child.gameObject.name == childName) return child;
			return null;
		}
	}
}
