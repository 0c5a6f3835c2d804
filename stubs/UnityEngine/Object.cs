// Stand-in for the Unity engine: the scene's objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		readonly int id = ++lastId;
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return id; }
		public override string ToString() { return name; }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return id; }

		/// <summary>A destroyed object compares equal to null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
				Host.destroyQueue.Add(obj);
		}

		public static Object Instantiate(Object original)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			// The clone returned is the first component of the original's type on the copy. When
			// the object holds several of that type, this can differ from Unity, which returns the
			// copy of the very component passed.
			if (original is Component)
				return ((GameObject)Instantiate(((Component)original).gameObject)).GetComponent(original.GetType());
			if (!(original is GameObject))
				return (Object)original.MemberwiseClone();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)original).Clone(map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			if (!Host.loading && copy.activeInHierarchy)
				Host.Activate(copy);
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
		}

		/// <summary>Copies what the engine serializes (public and [SerializeField] fields), pointing references inside the copied tree at the copies.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour)
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
						f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object && map.ContainsKey((Object)value))
				return map[(Object)value];
			if (value is Array)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(source.GetType().GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
					copy.SetValue(Remap(source.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
					copy.Add(Remap(item, map));
				return copy;
			}
			// Any other reference value, such as an instance of a plain serializable class, is
			// shared between original and copy, where Unity copies such data.
			return value;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		readonly Transform ownTransform;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			Host.scene.Add(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			if (!value && activeInHierarchy)
				Host.Deactivate(this);
			active = value;
			if (value && activeInHierarchy && !Host.loading)
				Host.Activate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (!Host.loading && activeInHierarchy && c is MonoBehaviour)
				Host.Awaken((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Collect(found, includeInactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		/// <summary>Calls the method on every script of this object; the value is passed only where the method takes one.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
				received |= mb.Call(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError(string.Format("SendMessage {0} has no receiver!", methodName));
		}

		/// <summary>An active object by name, or by a path "a/b" of names down the hierarchy.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in Host.scene.Where(g => g.activeInHierarchy && g.name == path[0]).ToArray())
			{
				Transform t = go.transform;
				for (int i = 1; i < path.Length && t != null; i++)
					t = t.children.FirstOrDefault(c => c.name == path[i] && c.gameObject.activeInHierarchy);
				if (t != null)
					return t.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.scene.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}

		internal GameObject Clone(Dictionary<Object, Object> map)
		{
			// The copy keeps the original's name, while Unity names a cloned root "name(Clone)".
			GameObject copy = new GameObject(name);
			copy.active = active;
			copy.layer = layer;
			copy.tag = tag;
			// localScale is not copied, so every cloned object starts at scale one, while Unity
			// keeps each object's scale.
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component c in components.Where(c => !(c is Transform)))
			{
				Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
				clone.owner = copy;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in transform.children)
				child.gameObject.Clone(map).transform.SetParent(copy.transform, false);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && gameObject.activeInHierarchy)
					mb.Call(value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			// Only position and rotation are restored when worldPositionStays is set. Unity also
			// adjusts scale.
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
			if (worldPositionStays)
			{
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			// World position and rotation ignore localScale at every level, as do TransformPoint
			// and InverseTransformPoint. In Unity a parent's scale stretches its children's
			// offsets.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public Vector3 InverseTransformPoint(Vector3 point) { return Quaternion.Inverse(rotation) * (point - position); }
		public Vector3 TransformPoint(Vector3 point) { return position + rotation * point; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Host.Invocation> invocations = new List<Host.Invocation>();
		internal List<Host.Routine> routines = new List<Host.Routine>();
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invocations.Add(new Host.Invocation { method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke() { invocations.Clear(); }
		public void CancelInvoke(string methodName) { invocations.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking(string methodName) { return invocations.Any(i => i.method == methodName); }

		/// <summary>Runs the routine to its first yield at once.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

		/// <summary>Starts the iterator method of that name, private ones included.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			// With no parameterless method of that name, First throws InvalidOperationException,
			// while Unity only logs that the coroutine could not be started.
			return StartCoroutine((IEnumerator)Methods(methodName).First(m => m.GetParameters().Length == 0).Invoke(this, null), methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			Host.Routine r = new Host.Routine { body = routine, name = methodName };
			routines.Add(r);
			Host.Step(this, r);
			return new Coroutine();
		}

		/// <summary>Stops the routines started by StartCoroutine(methodName), as the engine does; those started from an iterator go on.</summary>
		public void StopCoroutine(string methodName)
		{
			foreach (Host.Routine r in routines.Where(r => r.name == methodName))
				r.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Host.Routine r in routines)
				r.done = true;
		}

		/// <summary>Calls a method of this script by name, private ones included; false when it has none.</summary>
		internal bool Call(string methodName, object value)
		{
			MethodInfo[] found = Methods(methodName);
			MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == (value == null ? 0 : 1) && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
				?? found.FirstOrDefault(m => m.GetParameters().Length == 0);
			if (method == null)
				return false;
			try
			{
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		/// <summary>This script's methods of that name taking at most one argument, private ones included, from the most derived class that has any.</summary>
		MethodInfo[] Methods(string methodName)
		{
			string key = GetType().FullName + "." + methodName;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				found = new MethodInfo[0];
				for (Type t = GetType(); t != typeof(MonoBehaviour) && found.Length == 0; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == methodName && m.GetParameters().Length < 2).ToArray();
				methods[key] = found;
			}
			return found;
		}
	}

	public class Coroutine
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
