/*
 * Small constructors the scene builders share. Each one makes a GameObject or component, applies
 * optional settings straight away, and returns the result so calls can chain. Meshes, materials,
 * textures and clips are made from a name alone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// small helpers the scene builders share: objects, placeholder art, wired buttons
static class Parts
{
	// canvases drawn by a camera of their own (screen space - camera) show only while it is on
	public static readonly Dictionary<Canvas, Camera> drawnBy = new Dictionary<Canvas, Camera>();

	/// <summary>
	/// The object is parented with worldPositionStays false, so x, y and z are local offsets. If
	/// the parent is inactive, the child stays inactive in the hierarchy whatever active says.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// set runs on the new component before Add returns, so values it assigns are already in place
	/// for the caller's next line.
	/// </summary>
	public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
	{
		var c = go.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	/// <summary>
	/// Builds a four-vertex square, one unit wide, with a name and fixed bounds. Its UVs cover only
	/// the 0 to 0.0625 corner of a texture.
	/// </summary>
	public static Mesh Mesh(string name)
	{
		var m = new Mesh { name = name, bounds = new Bounds(Vector3.zero, Vector3.one) };
		m.vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) };
		m.uv = new[] { new Vector2(0, 0), new Vector2(0.0625f, 0), new Vector2(0, 0.0625f), new Vector2(0.0625f, 0.0625f) };
		return m;
	}

	// a mesh and a named material: the placeholder for a model
	public static GameObject Model(this GameObject go, string material = "atlas")
	{
		// The mesh is named after the object and the material after the argument, which defaults
		// to "atlas".
		go.Add<MeshFilter>(f => f.sharedMesh = Mesh(go.name));
		go.Add<MeshRenderer>(r => r.sharedMaterial = new Material(material));
		return go;
	}

	public static Texture Tex(string name) => new Texture { name = name };
	public static AudioClip Clip(string name) => new AudioClip(name);

	public static Button Button(string name, GameObject parent, Action onClick, bool active = true)
	{
		// The click listener is wired only when onClick is given, and every button gets an Image
		// with a sprite named after the button.
		var b = Obj(name, parent, active: active).Add<Button>();
		if (onClick != null) Engine.Wire(b.onClick, onClick);
		b.gameObject.Add<Image>(i => i.sprite = new Sprite { name = name });
		return b;
	}

	public static Text Text(string name, GameObject parent, string text = "") =>
		Obj(name, parent).Add<Text>(t => t.text = text);

	public static Slider Slider(string name, GameObject parent, float max = 1, bool active = true) =>
		Obj(name, parent, active: active).Add<Slider>(s => s.maxValue = max);

	public static GameObject Canvas(string name)
	{
		// Canvases are made at the scene root, each with a CanvasGroup.
		var go = Obj(name);
		go.Add<Canvas>();
		go.Add<CanvasGroup>();
		return go;
	}

	public static Animator Anim(this GameObject go, params (string parameter, float delay, string method)[] events)
	{
		var a = go.Add<Animator>();
		// Each event tuple is passed to Engine.AnimationEvent in the order given.
		foreach (var e in events) Engine.AnimationEvent(a, e.parameter, e.delay, e.method);
		return a;
	}
}
