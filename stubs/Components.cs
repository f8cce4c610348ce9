// Stand-in for Unity's built-in components: plain physics (CharacterController on a ground plane,
// colliders as triggers), Animator parameters, renderers and meshes, camera, particles, audio.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Behaviour { }
	public class BoxCollider : Collider { public Vector3 center, size; }
	public class CapsuleCollider : Collider { public Vector3 center; }

	public class CharacterController : Collider
	{
		public Vector3 center;
		public bool isGrounded { get; private set; }

		// moves by the motion and stops at the ground plane y = 0
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0f;
			if (isGrounded) p.y = 0f;
			transform.position = p;
			return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
		}
	}
	public enum CollisionFlags { None = 0, Below = 4 }

	public class Animator : Behaviour
	{
		internal Dictionary<string, object> parameters = new Dictionary<string, object>();
		internal List<(string parameter, float delay, string method)> events = new List<(string, float, string)>();
		public bool isInitialized => isActiveAndEnabled;

		public void SetBool(string name, bool value)
		{
			bool was = GetBool(name);
			parameters[name] = value;
			if (value && !was) Engine.Fire(this, name);
		}
		public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public void SetTrigger(string name) { parameters[name] = true; Engine.Fire(this, name); }
	}

	public class Texture : Object { }
	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
		internal Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material(string name) { this.name = name; }
		Material() { }
		public void SetColor(string name, Color value) => colors[name] = value;
		public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var o) ? o : Vector2.zero;
		public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		Vector2[] uvs = new Vector2[0];
		public Bounds bounds;
		public Vector3[] vertices { get => (Vector3[])verts.Clone(); set => verts = (Vector3[])value.Clone(); }
		public Vector2[] uv { get => (Vector2[])uvs.Clone(); set => uvs = (Vector2[])value.Clone(); }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		bool own;
		// like Unity, the first read of mesh gives this filter its own copy
		public Mesh mesh
		{
			get { if (!own && sharedMesh) { sharedMesh = Object.Instantiate(sharedMesh); own = true; } return sharedMesh; }
			set { sharedMesh = value; own = true; }
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		public Material sharedMaterial
		{
			get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null;
			set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
		}
		/// <summary>
		/// Unity gives this renderer its own copy of the shared material on the first read of
		/// material. This stub hands back the shared material itself, so changes reach every
		/// renderer that shares it.
		/// </summary>
		public Material material { get => sharedMaterial; set => sharedMaterial = value; }
		public Material[] materials { get => (Material[])sharedMaterials.Clone(); set => sharedMaterials = (Material[])value.Clone(); }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000f;
		public static Camera main
		{
			get
			{
				// The first active object tagged MainCamera is taken even when its Camera is
				// disabled, whereas Unity returns the first enabled Camera with that tag.
				var go = GameObject.FindGameObjectWithTag("MainCamera");
				return go is null ? null : go.GetComponent<Camera>();
			}
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
		AudioClip() { }
	}

	// keeps what it would play, so a run can show it
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time;
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		public AudioClip lastOneShot { get; private set; }

		// a clip that still plays at the end of the frame is heard
		public void Play() { isPlaying = true; isPaused = false; Engine.started.Add(this); }
		public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
		public void UnPause() { if (isPaused) { isPlaying = true; isPaused = false; } }
		public void Stop() { isPlaying = isPaused = false; }
		/// <summary>
		/// volumeScale is ignored here, and only the clip is recorded; Unity scales the clip's
		/// loudness by it.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale = 1f) { lastOneShot = c; Heard(c); }

		internal void Heard(AudioClip c)
		{
			if (!isActiveAndEnabled || c is null) return;
			Engine.sounds.Add(c.name);
			if (Engine.sounds.Count > 50) Engine.sounds.RemoveAt(0);
		}
	}
}
