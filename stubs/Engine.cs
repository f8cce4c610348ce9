// Stand-in for what Unity's player does around the scripts: the build list of scenes, the frame
// loop (Start, Update, coroutines, Invoke, animation events, triggers, visibility), input for one
// frame. This is the one host-facing class; everything else here keeps Unity's own names.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending { public MonoBehaviour target; public string method; public float at, repeat; }
		internal class AnimEvent { public Animator animator; public string method; public float left; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<(Object obj, float at)> destroyAt = new List<(Object, float)>();
		internal static readonly List<AnimEvent> firing = new List<AnimEvent>();
		internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
		static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
		static readonly List<string> loaded = new List<string>();
		static readonly HashSet<Collider> contacts = new HashSet<Collider>();
		static readonly Dictionary<Renderer, bool> seen = new Dictionary<Renderer, bool>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
		internal static Touch[] touches = new Touch[0];
		static readonly Queue<Touch[]> nextTouches = new Queue<Touch[]>();
		internal static string building, activeScene;
		internal static int activeIndex;
		static int counter;

		public const float step = 1f / 60f;
		public static string cloudFolder;
		public static Advertisements.ShowResult adResult = Advertisements.ShowResult.Finished;
		public static bool refuseSignIn;
		public static bool quitRequested;
		public static readonly List<string> sounds = new List<string>();
		internal static readonly List<AudioSource> started = new List<AudioSource>();
		public static IEnumerable<KeyValuePair<string, object>> prefs => PlayerPrefs.All;

		public static IEnumerable<string> loadedScenes => loaded;

		public static void Reset()
		{
			foreach (var g in objects.ToList()) DestroyNow(g);
			foreach (var l in new System.Collections.IList[] { objects, components, coroutines, invokes, destroyAt, firing, operations, started, buildList, loaded, sounds })
				l.Clear();
			contacts.Clear(); seen.Clear(); keys.Clear(); nextKeys.Clear(); nextTouches.Clear();
			touches = new Touch[0];
			building = activeScene = null;
			Time.Reset();
			PlayerPrefs.Use(null);
			Social.Reset();
			Advertisements.Advertisement.ready = false;
			adResult = Advertisements.ShowResult.Finished;
			refuseSignIn = quitRequested = false;
			cloudFolder = null;
		}

		public static void RegisterScene(string name, Action build) => buildList.Add((name, build));

		// takes an object out of the scene, as a prefab asset is: never woken, found or updated
		public static GameObject Prefab(GameObject go)
		{
			foreach (var g in Subtree(go).ToList())
			{
				objects.Remove(g);
				components.RemoveAll(c => c.owner == g);
				g.scene = null;
			}
			return go;
		}

		public static void PrefsFile(string path) => PlayerPrefs.Use(path);
		public static void PressKey(KeyCode key) => nextKeys.Add(key);
		public static void Touches(params Touch[] frame) => nextTouches.Enqueue(frame);
		public static void AnimationEvent(Animator animator, string parameter, float delay, string method) =>
			animator.events.Add((parameter, delay, method));
		public static void Wire(Events.UnityEventBase e, Action call) => e.persistent.Add(call);

		public static void SendToAll(string message, object arg = null)
		{
			foreach (var m in components.OfType<MonoBehaviour>().ToList())
				if (m.owner.activeInHierarchy) m.Call(message, arg);
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.owner = go;
			c.order = counter++;
			go.parts.Add(c);
			components.Add(c);
		}

		internal static IEnumerable<GameObject> Subtree(GameObject go) =>
			new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Subtree(t.gameObject)));

		internal static void Sync(GameObject go)
		{
			foreach (var b in Subtree(go).SelectMany(g => g.parts).OfType<Behaviour>().OrderBy(c => c.order).ToList())
				b.Sync();
		}

		internal static bool Advance(Coroutine co)
		{
			co.lastFrame = Time.frameCount;
			if (!co.routine.MoveNext()) return false;
			// Any yielded value other than WaitForSeconds resumes on the next frame here,
			// including another Coroutine or an AsyncOperation. Unity waits for that coroutine or
			// load to finish first.
			co.wakeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
			return !co.owner.destroyed && co.owner.gameObject.activeInHierarchy;
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				go.transform.parentTransform?.children.Remove(go.transform);
				go.transform.parentTransform = null;
				foreach (var g in Subtree(go).ToList())
				{
					g.destroyed = true;
					objects.Remove(g);
					foreach (var c in g.parts) Forget(c);
				}
			}
			else if (obj is Component c) { c.owner.parts.Remove(c); Forget(c); }
			else obj.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			components.Remove(c);
			coroutines.RemoveAll(x => x.owner == (object)c);
			invokes.RemoveAll(x => x.target == (object)c);
		}

		// scenes
		internal static int IndexOf(string name) => buildList.FindIndex(s => s.name == name);
		internal static string Name(int index) => buildList[index].name;

		public static void LoadScene(int index)
		{
			// The old objects go and the new scene is built within this call, before it returns,
			// whereas Unity's SceneManager.LoadScene completes a load in the next frame.
			foreach (var g in objects.Where(g => g.transform.parentTransform is null).ToList()) DestroyNow(g);
			loaded.Clear();
			activeIndex = index;
			activeScene = buildList[index].name;
			Build(activeScene);
		}

		internal static void Build(string name)
		{
			loaded.Add(name);
			building = name;
			try { buildList[IndexOf(name)].build(); }
			finally { building = null; }
			foreach (var b in components.OfType<Behaviour>().Where(c => c.owner.scene == name).ToList())
				b.Sync();
		}

		internal static void Unload(string name)
		{
			foreach (var g in objects.Where(g => g.scene == name && g.transform.parentTransform is null).ToList()) DestroyNow(g);
			loaded.Remove(name);
		}

		// one frame at 1/60 s
		public static void Step()
		{
			Time.Advance(step);

			keys.Clear(); keys.UnionWith(nextKeys); nextKeys.Clear();
			touches = nextTouches.Count > 0 ? nextTouches.Dequeue() : new Touch[0];

			var now = components.OfType<MonoBehaviour>().ToList();
			foreach (var m in now)
				if (m.live && !m.started && !m.destroyed) { m.started = true; m.Call("Start"); }
			foreach (var m in now)
				if (m.live && m.started && !m.destroyed) m.Call("Update");

			// loads finish after Update, so a coroutine waiting on one sees it done this frame
			foreach (var op in operations.ToList()) op.Tick();

			foreach (var co in coroutines.ToList())
				if (coroutines.Contains(co) && co.lastFrame < Time.frameCount && Time.time >= co.wakeAt && !Advance(co))
					coroutines.Remove(co);

			foreach (var p in invokes.ToList())
				if (Time.time >= p.at && invokes.Contains(p))
				{
					if (p.repeat < 0) invokes.Remove(p); else p.at += p.repeat;
					p.target.Call(p.method);
				}

			foreach (var e in firing.ToList())
				if (e.animator.isActiveAndEnabled && (e.left -= Time.deltaTime) <= 0)
				{
					firing.Remove(e);
					e.animator.gameObject.SendMessage(e.method);
				}

			Triggers();
			Visibility();

			foreach (var a in started) if (a.isPlaying) a.Heard(a.clip);
			started.Clear();

			foreach (var d in destroyAt.ToList())
				if (Time.time >= d.at) { destroyAt.Remove(d); DestroyNow(d.obj); }
		}

		internal static void Fire(Animator animator, string parameter)
		{
			foreach (var e in animator.events)
				if (e.parameter == parameter)
					firing.Add(new AnimEvent { animator = animator, method = e.method, left = e.delay });
		}

		// plain physics: a box collider with a size while the Player is inside it, any other collider
		// within 1 unit of the Player, gets OnTriggerEnter once per contact
		static void Triggers()
		{
			var player = GameObject.FindGameObjectWithTag("Player");
			if (player is null) return;
			var playerCollider = player.GetComponent<Collider>();
			var around = new HashSet<Collider>();
			var self = Subtree(player).ToHashSet();
			foreach (var c in components.OfType<Collider>().ToList())
			{
				if (c.destroyed || !c.isActiveAndEnabled || self.Contains(c.gameObject)) continue;
				if (!Touches(c, player.transform.position)) continue;
				around.Add(c);
				// Only the object met gets OnTriggerEnter, and it is passed the Player's collider,
				// or null if the Player has none. Unity also sends it to the Player's side and
				// sends OnTriggerStay and OnTriggerExit, which never come here.
				if (contacts.Add(c)) c.gameObject.SendMessage("OnTriggerEnter", playerCollider);
			}
			contacts.IntersectWith(around);
		}

		static bool Touches(Collider c, Vector3 p)
		{
			if (!(c is BoxCollider box) || box.size == Vector3.zero) return Vector3.Distance(c.transform.position, p) < 1f;
			var d = c.transform.InverseTransformPoint(p) - box.center;
			return Mathf.Abs(d.x) <= box.size.x / 2 && Mathf.Abs(d.y) <= box.size.y / 2 && Mathf.Abs(d.z) <= box.size.z / 2;
		}

		// OnBecameVisible / OnBecameInvisible for the stretch in front of the main camera
		static void Visibility()
		{
			var cam = Camera.main;
			if (cam is null) return;
			foreach (var r in components.OfType<Renderer>().ToList())
			{
				if (r.destroyed || !r.gameObject.activeInHierarchy) continue;
				// Only the depth along the camera's forward axis is tested, so a renderer far off
				// to the side, or nearer than the near plane, still counts as visible. Unity tests
				// the camera frustum.
				float z = cam.transform.InverseTransformDirection(r.transform.position - cam.transform.position).z;
				bool visible = z >= 0 && z <= cam.farClipPlane;
				seen.TryGetValue(r, out bool was);
				if (visible == was) continue;
				seen[r] = visible;
				r.gameObject.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}
	}
}
