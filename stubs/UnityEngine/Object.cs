// Stand-in for the engine's objects: Object, GameObject, Component, Behaviour, MonoBehaviour and
// the script lifecycle (Awake, Start, coroutines, messages), written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		/// <summary>
		/// A destroyed object equals null, as the scripts rely on.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool a_null = (object)a == null || a.destroyed, b_null = (object)b == null || b.destroyed;
			return a_null || b_null ? a_null && b_null : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Instantiate casts its argument to GameObject, so passing a Component throws here, while
		/// Unity clones the component's whole object and returns the cloned component.
		/// </summary>
		public static Object Instantiate(Object original) { return Clone((GameObject)original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Clone((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Copies the hierarchy with its components' field values; references inside it point at
		/// the copies. The copy's Awakes come after the whole copy exists.
		/// </summary>
		static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy;
			Engine.building++;
			try { copy = CloneTree(original, null, map); }
			finally { Engine.building--; }
			copy.name = original.name + "(Clone)";
			foreach (Object o in map.Values)
			{
				Component c = o as Component;
				if (c == null) continue;
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Only fields that directly hold an Object are pointed at the copies;
						// Unity also remaps references inside arrays and lists, and copies only
						// serialized fields, while Copy clones every field.
						Object v = f.GetValue(c) as Object;
						if ((object)v != null && map.ContainsKey(v)) f.SetValue(c, map[v]);
					}
			}
			Engine.AwakeAll(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(original.name);
			go.tag = original.tag;
			go.layer = original.layer;
			go.active_self = original.active_self;
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.SetLocal(parent, original.transform.localPosition, original.transform.localRotation, original.transform.localScale);
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component copy = c.Copy();
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in original.transform.children)
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		/// <summary>
		/// Removes the object at the end of the frame, or once delay seconds of game time have passed.
		/// </summary>
		public static void Destroy(Object obj, float delay)
		{
			if (obj != null) Engine.destroy_queue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// Unity keeps only root objects and warns when given a child; this stub marks the
			// child's root as kept instead.
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keep_on_load = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active_self = true;
		internal bool keep_on_load;
		internal bool is_asset;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			base.name = name;
			components.Add(new Transform { gameObject = this });
			is_asset = Engine.asset_building > 0;
			if (!is_asset) Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy
		{
			get { return active_self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Activating gives waiting components their Awake; deactivating stops the coroutines below.
		/// </summary>
		public void SetActive(bool value)
		{
			if (active_self == value) return;
			active_self = value;
			// Deactivating only stops coroutines here; no OnDisable message is sent, unlike Unity.
			if (value) Engine.AwakeAll(this);
			else foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>(true)) b.StopAllCoroutines();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (Engine.building == 0 && !is_asset && activeInHierarchy) Engine.Awake(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null) { Engine.Send(this, methodName, value); }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return GetComponent(Engine.FindType(type)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().Where(c => !c.destroyed).ToArray(); }

		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

		/// <summary>
		/// This object's components, then its children's in order; inactive children only when asked.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			var result = new List<T>(GetComponents<T>());
			foreach (Transform child in transform.children)
				if (includeInactive || child.gameObject.activeInHierarchy)
					result.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			return result.ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		/// <summary>
		/// The first active object with this name.
		/// </summary>
		public static GameObject Find(string name) { return Engine.Active().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.Active().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Active().Where(g => g.tag == tag).ToArray(); }

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			// Unity also adds a mesh filter and a sphere collider to a primitive; here it gets
			// only a Renderer.
			go.AddComponent<Renderer>();
			return go;
		}
	}

	public enum PrimitiveType { Sphere }

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public Animation animation { get { return gameObject.animation; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }

		/// <summary>
		/// A copy for Instantiate; components holding per-object state give it back fresh.
		/// </summary>
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		List<Routine> routines = new List<Routine>();

		internal override Component Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.awoken = copy.started = false;
			copy.routines = new List<Routine>();
			return copy;
		}

		/// <summary>
		/// Runs to the first yield now; the rest runs frame by frame while the object is active.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { StartCoroutine(routine, null); }

		/// <summary>
		/// Both public overloads return nothing here, whereas Unity returns a Coroutine that can be
		/// yielded or stopped.
		/// </summary>
		public void StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
		}

		void StartCoroutine(IEnumerator routine, string methodName)
		{
			Routine r = new Routine { body = routine, name = methodName };
			routines.Add(r);
			Step(r);
		}

		public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.name == methodName); }
		public void StopAllCoroutines() { routines.Clear(); }

		internal void ResumeCoroutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				WaitForSeconds w = r.wait as WaitForSeconds;
				AsyncOperation a = r.wait as AsyncOperation;
				// Any other yielded value, a nested IEnumerator included, resumes at the next call
				// without waiting, whereas Unity runs a nested routine to its end first.
				if ((w != null && Time.time < w.until) || (a != null && !a.isDone)) continue;
				Step(r);
			}
		}

		void Step(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Engine.Report(e); more = false; }
			if (more) r.wait = r.body.Current;
			else routines.Remove(r);
		}

		class Routine
		{
			public IEnumerator body;
			public string name;
			public object wait;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float until;
		/// <summary>
		/// The deadline counts from construction here; Unity counts from when the object is
		/// yielded.
		/// </summary>
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class HideInInspector : Attribute { }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
