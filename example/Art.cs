using System.Reflection;
using UnityEngine;

/// <summary>
/// What a scene file would hold besides the game's classes: objects, blank placeholder art and
/// short generated clips.
/// </summary>
public static class Art
{
	public static GameObject Object(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>A blank quad facing the camera, with a box collider when touchable.</summary>
	public static GameObject Quad(string name, Transform parent, Vector3 localPosition, Vector3 scale, bool touchable)
	{
		GameObject go = Object(name, parent, localPosition);
		go.transform.localScale = scale;
		go.AddComponent<MeshFilter>().mesh = QuadMesh();
		go.AddComponent<MeshRenderer>().material = Blank();
		if (touchable)
			go.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.1f);
		return go;
	}

	public static Material Blank()
	{
		return new Material(Shader.Find("Diffuse"));
	}

	public static Mesh QuadMesh()
	{
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(0.5f, 0.5f, 0), new Vector3(-0.5f, 0.5f, 0) };
		mesh.normals = new Vector3[] { Vector3.back, Vector3.back, Vector3.back, Vector3.back };
		mesh.triangles = new int[] { 0, 2, 1, 0, 3, 2 };
		mesh.RecalculateBounds();
		return mesh;
	}

	public static AudioClip Clip(string name, float seconds)
	{
		return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
	}

	public static ParticleSystem Particles(string name, Transform parent, Vector3 localPosition)
	{
		return Object(name, parent, localPosition).AddComponent<ParticleSystem>();
	}

	/// <summary>Gives every SAEffect and SALoop field of an audio hub a sound of its own, named after the field.</summary>
	public static void Sounds(MonoBehaviour hub)
	{
		foreach (FieldInfo field in hub.GetType().GetFields())
		{
			if (field.FieldType == typeof(SAEffect))
			{
				SAEffect effect = Object(field.Name + "Sound", hub.transform, Vector3.zero).AddComponent<SAEffect>();
				effect.Clip = Clip(field.Name, 0.3f);
				field.SetValue(hub, effect);
			}
			else if (field.FieldType == typeof(SALoop))
			{
				SALoop loop = Object(field.Name + "Sound", hub.transform, Vector3.zero).AddComponent<SALoop>();
				loop.Clip = Clip(field.Name, 2f);
				field.SetValue(hub, loop);
			}
		}
	}

	/// <summary>
	/// Every ParticleEffect field of the hub gets a prefab: an emitter with one child emitter, named after the field,
	/// that plays only when fired.
	/// </summary>
	public static void Effects(ParticleHub hub)
	{
		foreach (FieldInfo field in hub.GetType().GetFields())
		{
			if (field.FieldType != typeof(ParticleEffect))
				continue;
			ParticleSystem ps = Prefab(field.Name).AddComponent<ParticleSystem>();
			ps.playOnAwake = false;
			Particles(field.Name + "Child", ps.transform, Vector3.zero).playOnAwake = false;
			field.SetValue(hub, ps.gameObject.AddComponent<ParticleEffect>());
		}
	}

	/// <summary>
	/// A prefab: kept under an inactive holder, so it never runs, while its clones start at the
	/// scene's root, active.
	/// </summary>
	static GameObject holder;

	public static GameObject Prefab(string name)
	{
		if (holder == null)
		{
			holder = new GameObject("Prefabs");
			holder.SetActive(false);
		}
		return Object(name, holder.transform, Vector3.zero);
	}
}
