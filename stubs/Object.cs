// Stand-in for Unity's UnityEngine object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, coroutines): plain C#, no engine behind it; Engine.cs drives the lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		string objectName = "";
		[NonSerialized] internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => (a is null || a.destroyed) ? (b is null || b.destroyed) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj is null) return;
			// A delay of zero or less destroys the object at once, so it compares equal to null
			// straight after this call. Unity delays destruction until the current Update loop is
			// over.
			if (t > 0f) Engine.destroyAt.Add((obj, Time.time + t));
			else Engine.DestroyNow(obj);
		}

		public static T Instantiate<T>(T original) where T : Object => Clone.Make(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone.Make(original, position, rotation);

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Engine.components.Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();
			var arr = Array.CreateInstance(type, found.Length);
			Array.Copy(found, arr, found.Length);
			return (Object[])arr;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		[NonSerialized] internal bool active = true;
		[NonSerialized] internal string scene;
		[NonSerialized] internal readonly List<Component> parts = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			Engine.Attach(this, transform);
			scene = Engine.building ?? Engine.activeScene;
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Sync(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Engine.Attach(this, c);
			if (c is Behaviour) Engine.Sync(this);
			return c;
		}

		public T GetComponent<T>() => (T)(object)parts.FirstOrDefault(c => c is T && !c.destroyed);
		public Component GetComponent(Type type) => parts.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		public T[] GetComponents<T>() => parts.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			Engine.Subtree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();

		public void SendMessage(string method, object value = null)
		{
			// Each MonoBehaviour gets the call even while its object is inactive, and a method
			// that no component has is skipped in silence. Unity sends no messages to inactive
			// objects and, by default, logs an error when there is no receiver.
			foreach (var m in parts.OfType<MonoBehaviour>().ToList())
				m.Call(method, value);
		}

		/// <summary>
		/// Only a plain name match is made here, whereas Unity's Find also accepts a path with '/'
		/// separators.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;
		[NonSerialized] internal int order;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }
		public string tag { get => owner.tag; set => owner.tag = value; }

		public T GetComponent<T>() => owner.GetComponent<T>();
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string method, object value = null) => owner.SendMessage(method, value);
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		[NonSerialized] internal bool awoken, live, started;

		public bool enabled
		{
			get => isEnabled;
			set { if (isEnabled == value) return; isEnabled = value; if (awoken) Sync(); }
		}
		public bool isActiveAndEnabled => isEnabled && owner.activeInHierarchy;

		// brings Awake/OnEnable/coroutines in line with the object's state, as Unity does
		internal virtual void Sync() { }
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int lastFrame;
		internal float wakeAt;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(type, name)] = m;
		}

		internal object Call(string name, object arg = null)
		{
			var m = Method(GetType(), name);
			if (m == null || destroyed) return null;
			try { return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		internal override void Sync()
		{
			if (destroyed || Engine.building != null && owner.scene == Engine.building) return;
			if (owner.activeInHierarchy && !awoken) { awoken = true; Call("Awake"); }
			bool on = awoken && enabled && owner.activeInHierarchy;
			if (on && !live) { live = true; Call("OnEnable"); }
			else if (!on && live) { live = false; Call("OnDisable"); }
			if (!owner.activeInHierarchy) StopAllCoroutines();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine, lastFrame = Time.frameCount };
			if (Engine.Advance(co)) Engine.coroutines.Add(co);
			return co;
		}
		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName));
		public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == (object)this);

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Pending { target = this, method = methodName, at = Time.time + time, repeat = repeatRate });
	}
}
