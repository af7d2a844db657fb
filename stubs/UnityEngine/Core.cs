// Stands in for the Unity engine's core (UnityEngine): objects and components, Unity's null rule,
// the messages (Awake, OnEnable, Start, Update, OnDisable, OnTriggerEnter), coroutines, invokes,
// scenes and the frame loop, only as far as the game's scripts, the host and the other stand-ins
// call them. Engine is the stand-in's own side, for the example host and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		internal virtual bool Alive => !destroyed;
		internal Object Clone() => (Object)MemberwiseClone();

		// Unity's null rule: a destroyed object equals null and tests false.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && o.Alive;
		public static bool operator ==(Object a, Object b) => a || b ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object obj)
		{
			if (obj)
				Engine.doomed.Add(obj);
		}

		/// <summary>
		/// A Component passed here fails the cast with an InvalidCastException in this stub, unlike
		/// Unity, which keeps the component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = original.Copy(null);
			copy.transform.SetPositionAndRotation(position, rotation);
			if (copy.activeSelf)
				copy.Activated(true);
			return copy;
		}

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
			var result = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return result;
		}

		public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			if (!Engine.building && activeInHierarchy && component is MonoBehaviour behaviour)
				behaviour.Wake();
			return component;
		}

		public void SetActive(bool value)
		{
			if (value == active)
				return;
			bool parentActive = transform.parent is null || transform.parent.gameObject.activeInHierarchy;
			if (!value && parentActive)
				Activated(false);
			active = value;
			if (value && parentActive && !Engine.building)
				Activated(true);
		}

		// This object's activeInHierarchy has just turned on, or is about to turn off.
		internal void Activated(bool on)
		{
			if (!active)
				return;
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				if (on)
					behaviour.Wake();
				else if (behaviour.awoken && behaviour.enabled)
					behaviour.Message("OnDisable");
			}
			if (!on)
				Engine.routines.ForEach(r => r.stopped |= r.owner.gameObject == this);
			foreach (var child in transform.children.ToList())
				child.gameObject.Activated(on);
		}

		internal GameObject Copy(Transform parent)
		{
			var copy = new GameObject(name + "(Clone)") { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.SetPositionAndRotation(transform.position, transform.rotation);
			foreach (var component in components.Skip(1))
			{
				// MemberwiseClone copies each field as it stands, so references to objects inside
				// the original's hierarchy still point there and lists stay shared, unlike Unity's
				// Instantiate, which copies serialized fields and remaps references within the
				// copied hierarchy to the copies.
				var clone = (Component)component.Clone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour)
					behaviour.awoken = behaviour.started = false;
				copy.components.Add(clone);
			}
			foreach (var child in transform.children)
				child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		internal override bool Alive => !destroyed && gameObject.Alive;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T GetComponentInParent<T>()
		{
			for (var t = transform; t is not null; t = t.parent)
			{
				var found = t.gameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default;
		}

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			void Walk(GameObject o)
			{
				found.AddRange(o.components.OfType<T>());
				foreach (var child in o.transform.children)
					if (child.gameObject.activeSelf)
						Walk(child.gameObject);
			}
			Walk(gameObject);
			return found.ToArray();
		}
	}

	/// <summary>
	/// This stub keeps no scale: world position and rotation combine the parents' positions and
	/// rotations only, unlike Unity's Transform, which also applies localScale.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the world pose.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var (p, r) = (position, rotation);
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation
		{
			get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Enumerates a copy of the children list, so reparenting children inside a foreach still
		/// visits each one, unlike Unity's enumerator, which walks the live children by index and
		/// skips some in that loop.
		/// </summary>
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

		public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
		{
			this.position = position;
			this.rotation = rotation;
		}
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get => on;
			set
			{
				if (on == value)
					return;
				on = value;
				if (this is MonoBehaviour behaviour && behaviour.awoken && gameObject.activeInHierarchy)
					behaviour.Message(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal bool Live => this && enabled && awoken && gameObject.activeInHierarchy;

		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Message("Awake");
			}
			if (enabled && gameObject.activeInHierarchy)
				Message("OnEnable");
		}

		// Runs a message or an invoked method by name, whatever its visibility; an exception is
		// printed as an error and the frame goes on.
		internal bool Message(string method, params object[] args)
		{
			var found = Engine.Method(GetType(), method);
			if (found == null)
				return false;
			try
			{
				var result = found.Invoke(this, found.GetParameters().Length == 0 ? null : args);
				if (result is IEnumerator routine)
					Engine.Run(this, routine, method);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		/// <summary>
		/// Returns nothing in this stub, unlike Unity's StartCoroutine, which returns a Coroutine
		/// that a routine can yield on to wait for it or pass to StopCoroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine, null);

		public void StartCoroutine(string methodName)
		{
			if (Engine.Method(GetType(), methodName)?.ReturnType != typeof(IEnumerator))
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			else
				Message(methodName);
		}

		public void StopCoroutine(string methodName) => Engine.routines.ForEach(r => r.stopped |= r.owner == this && r.name == methodName);

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.now + time, rate = repeatRate });
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>
	/// The stand-in's own side: the host registers scene builders, loads a scene, runs frames and
	/// feeds input; the tests also reset the whole engine.
	/// </summary>
	public static class Engine
	{
		public const float FrameLength = 1f / 30;

		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public string name; public bool stopped; public double resumeAt; public int resumeFrame; }
		internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>(), nextKeysUp = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool building;
		internal static string sceneToLoad;
		internal static AsyncOperation loading;
		internal static double now;
		static int frame;

		/// <summary>Set by Application.Quit.</summary>
		public static bool HasQuit { get; internal set; }

		/// <summary>Every object of the loaded scenes, in the order they were made.</summary>
		public static IReadOnlyList<GameObject> Objects => objects;

		public static void RegisterScene(string name, Action build) => scenes[name] = build;

		public static void KeyUp(KeyCode key) => nextKeysUp.Add(key);

		public static void SetAxis(string name, float value) => axes[name] = value;

		/// <summary>
		/// Unloads every object not kept with DontDestroyOnLoad, builds the named scene and wakes
		/// what the builder made, once its fields are set.
		/// </summary>
		public static void LoadScene(string name)
		{
			foreach (var o in objects.ToList())
				if (!Root(o).kept)
					Kill(o);
			int first = objects.Count;
			building = true;
			try
			{
				scenes[name]();
			}
			finally
			{
				building = false;
			}
			foreach (var o in objects.Skip(first).Where(o => o.transform.parent is null).ToList())
				if (o.activeSelf)
					o.Activated(true);
		}

		public static void Frame()
		{
			frame++;
			Time.deltaTime = FrameLength * Time.timeScale;
			now += Time.deltaTime;
			keysUp.Clear();
			keysUp.UnionWith(nextKeysUp);
			nextKeysUp.Clear();

			List<MonoBehaviour> pending;
			while ((pending = Behaviours().Where(b => !b.started && b.Live).ToList()).Count > 0)
				foreach (var behaviour in pending)
				{
					behaviour.started = true;
					behaviour.Message("Start");
				}
			Physics.Triggers();
			foreach (var behaviour in Behaviours())
				if (behaviour.started && behaviour.Live)
					behaviour.Message("Update");

			foreach (var call in invokes.ToList())
			{
				if (now < call.due)
					continue;
				if (call.rate < 0 || !call.owner)
					invokes.Remove(call);
				else
					call.due += call.rate;
				if (call.owner && !call.owner.Message(call.method))
					Debug.LogError("Trying to Invoke method: " + call.owner.GetType().Name + "." + call.method + " couldn't be called.");
			}
			foreach (var routine in routines.ToList())
				if (!routine.stopped && routine.owner && now >= routine.resumeAt && frame >= routine.resumeFrame)
					Step(routine);
			routines.RemoveAll(r => r.stopped || !r.owner);

			foreach (var obj in doomed.ToList())
				Remove(obj);
			doomed.Clear();
			if (loading != null)
			{
				if (loading.progress < 0.9f)
					loading.progress = 0.9f;
				else if (loading.allowSceneActivation)
				{
					var done = loading;
					loading = null;
					LoadScene(done.scene);
					done.progress = 1;
					done.isDone = true;
				}
			}
			if (sceneToLoad != null)
			{
				var scene = sceneToLoad;
				sceneToLoad = null;
				LoadScene(scene);
			}
		}

		/// <summary>Back to a new engine: no objects, empty prefs, time at zero and scale 1.</summary>
		public static void Reset()
		{
			foreach (var o in objects.ToList())
				Kill(o);
			routines.Clear();
			invokes.Clear();
			doomed.Clear();
			keysUp.Clear();
			nextKeysUp.Clear();
			axes.Clear();
			sceneToLoad = null;
			loading = null;
			HasQuit = false;
			now = 0;
			frame = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			PlayerPrefs.Reset();
			Shader.keywords.Clear();
			Physics.touching.Clear();
			Random.Reset();
		}

		internal static void Run(MonoBehaviour owner, IEnumerator body, string name)
		{
			var routine = new Routine { owner = owner, body = body, name = name };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			bool more;
			try
			{
				more = routine.body.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				more = false;
			}
			if (!more)
				routine.stopped = true;
			else if (routine.body.Current is WaitForSeconds wait)
				(routine.resumeAt, routine.resumeFrame) = (now + wait.seconds, 0);
			else
				(routine.resumeAt, routine.resumeFrame) = (0, frame + 1);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found))
				return found;
			for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
			return methods[(type, name)] = found;
		}

		static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static GameObject Root(GameObject o) => o.transform.parent is null ? o : Root(o.transform.parent.gameObject);

		static void Kill(GameObject o)
		{
			o.destroyed = true;
			objects.Remove(o);
			foreach (var child in o.transform.children)
				Kill(child.gameObject);
		}

		static void Remove(Object obj)
		{
			if (obj is GameObject o)
			{
				if (o.activeInHierarchy)
					o.Activated(false);
				o.transform.parent?.children.Remove(o.transform);
				Kill(o);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour b && b.Live)
					b.Message("OnDisable");
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}
	}
}
