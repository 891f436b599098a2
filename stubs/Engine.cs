/*
 * Stand-in for the Unity engine's objects and player loop (UnityEngine): game objects, components,
 * transforms, MonoBehaviour messages and coroutines, Instantiate and Destroy. It draws nothing and
 * does no physics. The host (Example/, tests) builds the scenes, delivers input and collisions, and
 * runs each frame with Host.Frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>An active copy of the object with its children and its components' public fields;
		/// references into the copied hierarchy point at the copies.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			var copy = Clone(original as GameObject ?? (original as Component).gameObject, null, map);
			copy.active = true;
			foreach (var pair in map)
				if (pair.Key is Component)
					foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					{
						var value = field.GetValue(pair.Key);
						field.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out var mapped) ? mapped : value);
					}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var behaviour in copy.GetComponentsInChildren<MonoBehaviour>())
				behaviour.Send("OnEnable");
			return (T)map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, source.transform.GetType()) { tag = source.tag, active = source.active };
			copy.transform.SetParent(parent, false);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (var component in source.components.Skip(1))
				map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
			foreach (var child in source.transform.children)
				Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>Destroys a game object at the end of the frame, or after t seconds of game time.</summary>
		public static void Destroy(Object obj, float t = 0) => Host.doomed.Add(((GameObject)obj, Time.time + t));

		internal static void DestroyNow(GameObject gameObject)
		{
			if (gameObject.destroyed) return;
			foreach (var behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>())
				behaviour.Send("OnDisable");
			Forget(gameObject);
			gameObject.transform.parent?.children.Remove(gameObject.transform);
		}

		static void Forget(GameObject gameObject)
		{
			foreach (var component in gameObject.components)
				component.Send("OnDestroy");
			gameObject.destroyed = true;
			GameObject.all.Remove(gameObject);
			foreach (var child in gameObject.transform.children)
				Forget(child.gameObject);
		}

		/// <summary>The first component of the type on an active object of the scene.</summary>
		public static T FindObjectOfType<T>() where T : Object =>
			GameObject.all.Where(g => g.live).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, destroyed, prefab;

		public string tag = "Untagged";
		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool live => !destroyed && !transform.root.gameObject.prefab && activeInHierarchy;

		/// <summary>Give typeof(RectTransform) for an object of the UI.</summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			all.Add(this);
			foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
				AddComponent(type);
		}

		/// <summary>For the host: an object kept out of the scene, never updated or found, to be
		/// copied by Instantiate. Add its components after.</summary>
		public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(required.type.IsInstanceOfType))
					AddComponent(required.type);
			var component = Attach((Component)Activator.CreateInstance(type));
			// Unity's serialiser never leaves an event field null.
			foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (field.FieldType == typeof(UnityEvent) && field.GetValue(component) == null)
					field.SetValue(component, new UnityEvent());
			if (live) component.Send("OnEnable");
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>This object's components and its active children's, depth first; none when inactive.</summary>
		public T[] GetComponentsInChildren<T>() => !activeInHierarchy ? new T[0] :
			components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

		public void SetActive(bool value)
		{
			var before = GetComponentsInChildren<MonoBehaviour>();
			active = value;
			var after = GetComponentsInChildren<MonoBehaviour>();
			foreach (var behaviour in before.Except(after)) behaviour.Send("OnDisable");
			foreach (var behaviour in after.Except(before)) behaviour.Send("OnEnable");
		}

		public bool CompareTag(string tag) => this.tag == tag;

		public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.live && g.tag == tag);

		/// <summary>Calls the method of that name on every component, whatever its access.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var component in components.ToArray()) component.Send(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

		/// <summary>Calls a message as Unity does: found by name, whatever its access.</summary>
		internal object Send(string method, object value = null)
		{
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get; private set; }
		public Transform root => parent == null ? this : parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			var (p, r) = (position, rotation);
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
			if (worldPositionStays) (position, rotation) = (p, r);
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 up => rotation * Vector3.up;

		/// <summary>Setting it turns the object about z to face that way (the game is 2D).</summary>
		public Vector3 right
		{
			get => rotation * Vector3.right;
			set => rotation = Quaternion.Euler(new Vector3(0, 0, MathF.Atan2(value.y, value.x) * Mathf.Rad2Deg));
		}

		public Vector3 TransformPoint(Vector3 position) => this.position + rotation * position;
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}

	/// <summary>A UI object's transform; its position is in screen pixels (an overlay canvas), and
	/// anchoredPosition is its place beside its parent's pivot.</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = value; }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>Runs the named method as a coroutine, at once up to its first yield.</summary>
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var routine = new Coroutine { owner = this, name = methodName, body = (IEnumerator)Send(methodName, value) };
			Host.coroutines.Add(routine);
			routine.Step();
			return routine;
		}

		public void StopCoroutine(string methodName) => Host.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);
		public void StopAllCoroutines() => Host.coroutines.RemoveAll(c => c.owner == this);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator body;
		int frame;
		double until;

		internal bool due => Time.frameCount > frame && Time.realtime >= until;

		internal void Step()
		{
			if (!body.MoveNext()) { Host.coroutines.Remove(this); return; }
			frame = Time.frameCount;
			until = body.Current is WaitForSecondsRealtime wait ? Time.realtime + wait.waitTime : 0;
		}
	}

	/// <summary>Resumes a coroutine on the next frame.</summary>
	public class WaitForEndOfFrame { }

	public class WaitForSecondsRealtime
	{
		public float waitTime;
		public WaitForSecondsRealtime(float time) { waitTime = time; }
	}

	/// <summary>The host's side of the player loop.</summary>
	public static class Host
	{
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(GameObject target, float time)> doomed = new List<(GameObject, float)>();

		/// <summary>One frame of the given real length: Start before a component's first Update, then
		/// Update, rigidbodies' velocities, due coroutines and due Destroys.</summary>
		public static void Frame(float seconds)
		{
			Time.frameCount++;
			Time.realtime += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			var components = GameObject.all.Where(g => g.live).SelectMany(g => g.components).ToList();
			foreach (var behaviour in components.OfType<MonoBehaviour>().Where(b => !b.started).ToList())
				if (behaviour.gameObject.live) { behaviour.started = true; behaviour.Send("Start"); }
			foreach (var behaviour in components.OfType<MonoBehaviour>().Where(b => b.started))
				if (behaviour.gameObject.live) behaviour.Send("Update");
			foreach (var body in components.OfType<Rigidbody>())
				body.transform.position += body.velocity * Time.deltaTime;
			coroutines.RemoveAll(c => !c.owner.gameObject.live);
			foreach (var routine in coroutines.Where(c => c.due).ToList())
				if (coroutines.Contains(routine)) routine.Step();
			foreach (var due in doomed.Where(d => d.time <= Time.time).ToList())
			{
				doomed.Remove(due);
				Object.DestroyNow(due.target);
			}
		}
	}
}
