using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// The scenes, one public static method each (the scene's name), and the helpers they are built with.
/// A scene method builds plain GameObjects with the project's components under Play.Root (inactive
/// while it builds, so every Awake sees its fields set) and its prefabs under Play.Prefabs.
/// </summary>
public static partial class Scenes
{
	/// <summary>An object under the parent (the scene root when none is given) at a world position.</summary>
	static GameObject Make(string name, Vector3 position = default(Vector3), Transform parent = null)
	{
		var go = new GameObject(name);
		go.transform.parent = parent ?? Play.Root.transform;
		go.transform.position = position;
		return go;
	}

	/// <summary>An object that sits under the prefab root, which stays inactive.</summary>
	static GameObject Prefab(string name)
	{
		return Make(name, Vector3.zero, Play.Prefabs.transform);
	}

	/// <summary>A visible object: a SpriteRenderer with a blank sprite of this size in world units, and a box collider.</summary>
	static GameObject Picture(string name, Vector3 position = default(Vector3), Transform parent = null, float width = 1, float height = 1)
	{
		var go = Make(name, position, parent);
		var texture = new Texture2D((int)(width * 100), (int)(height * 100)) { name = name };
		go.AddComponent<SpriteRenderer>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return go;
	}

	/// <summary>A LifeHUD with three life icons, left to right from the position.</summary>
	static LifeHUD Lives(Vector3 position, Transform parent = null)
	{
		var hud = Make("Lives", position, parent);
		for (int i = 0; i < 3; i++) Picture("Life" + (i + 1), position + new Vector3(i * 0.8f, 0), hud.transform, 0.6f, 0.6f);
		return hud.AddComponent<LifeHUD>();
	}

	/// <summary>An ObjectSequence with one picture child per name, all at its position.</summary>
	static ObjectSequence Sequence(string name, Vector3 position, Transform parent, params string[] children)
	{
		var go = Make(name, position, parent);
		go.AddComponent<BoxCollider2D>();
		foreach (var child in children) Picture(child, position, go.transform);
		return go.AddComponent<ObjectSequence>();
	}

	/// <summary>A clip of this many seconds.</summary>
	static AudioClip Clip(string name, float seconds = 1)
	{
		return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
	}

	static AudioClip[] Clips(float seconds, params string[] names)
	{
		var clips = new AudioClip[names.Length];
		for (int i = 0; i < names.Length; i++) clips[i] = Clip(names[i], seconds);
		return clips;
	}

	/// <summary>A particle effect prefab that removes itself when its particles end.</summary>
	static ParticleSystemCleaner Effect(string name, float duration = 1)
	{
		var go = Prefab(name);
		go.AddComponent<ParticleSystem>().duration = duration;
		return go.AddComponent<ParticleSystemCleaner>();
	}
}
