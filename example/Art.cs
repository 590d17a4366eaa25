using System.Collections.Generic;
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
	/// that plays only when fired. The one-shots, which the game plays and never stops, do not loop.
	/// </summary>
	public static void Effects(ParticleHub hub)
	{
		foreach (FieldInfo field in hub.GetType().GetFields())
		{
			if (field.FieldType != typeof(ParticleEffect))
				continue;
			ParticleSystem ps = Prefab(field.Name).AddComponent<ParticleSystem>();
			ps.playOnAwake = false;
			if (field.Name == "BoilingRipple")
			{
				ps.loop = false;
				ps.duration = 0.5f;
			}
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

	/// <summary>The tool scene's physics world, with the gravity of its view.</summary>
	public static void World(Transform root, Vector2 gravity)
	{
		Object("Physics", root, Vector3.zero).AddComponent<B2DWorld>().gravity = gravity;
	}

	/// <summary>
	/// A static body whose fixtures ring a pan at its rim, one unit thick, on the container layer's bit
	/// (1 &lt;&lt; layer) against which the tools tell wall hits.
	/// </summary>
	public static B2DBody Wall(string name, Transform parent, float radius)
	{
		float inner = radius, outer = radius + 1;
		GameObject wall = Object(name, parent, Vector3.zero);
		B2DBody body = wall.AddComponent<B2DBody>();
		body.isStatic = true;
		FoodShape shape = wall.AddComponent<FoodShape>();
		shape.categoryBits = 1 << (int)Box2DCollisionLayers.container;
		List<Vector2> tris = new List<Vector2>();
		for (int i = 0; i < 16; i++)
		{
			Vector2 a = new Vector2(Mathf.Cos(i * Mathf.PI / 8), Mathf.Sin(i * Mathf.PI / 8));
			Vector2 b = new Vector2(Mathf.Cos((i + 1) * Mathf.PI / 8), Mathf.Sin((i + 1) * Mathf.PI / 8));
			tris.AddRange(new Vector2[] { a * inner, b * inner, b * outer, a * inner, b * outer, a * outer });
		}
		shape.shapeTriangles = tris.ToArray();
		return body;
	}

	/// <summary>Two triangles filling a rectangle about the origin, for a shape's fixtures.</summary>
	public static Vector2[] Box(float halfWidth, float halfHeight)
	{
		Vector2 a = new Vector2(-halfWidth, -halfHeight), b = new Vector2(halfWidth, -halfHeight), c = new Vector2(halfWidth, halfHeight), d = new Vector2(-halfWidth, halfHeight);
		return new Vector2[] { a, b, c, a, c, d };
	}

	/// <summary>A flat square grid of (n+1)² vertices in the xz plane, cell wide, facing up: water or oil.</summary>
	public static Mesh Grid(int n, float cell)
	{
		Vector3[] v = new Vector3[(n + 1) * (n + 1)];
		Vector3[] normals = new Vector3[v.Length];
		int[] tris = new int[n * n * 6];
		for (int i = 0; i < v.Length; i++)
		{
			v[i] = new Vector3((i % (n + 1) - n * 0.5f) * cell, 0, (i / (n + 1) - n * 0.5f) * cell);
			normals[i] = Vector3.up;
		}
		for (int q = 0; q < n * n; q++)
		{
			int i = q / n * (n + 1) + q % n;
			new int[] { i, i + n + 1, i + 1, i + 1, i + n + 1, i + n + 2 }.CopyTo(tris, q * 6);
		}
		Mesh mesh = new Mesh();
		mesh.vertices = v;
		mesh.normals = normals;
		mesh.triangles = tris;
		return mesh;
	}
}
