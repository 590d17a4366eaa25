/*
 * Animates the oil surface on its own mesh. Each frame every vertex height is set from a sine and
 * cosine wave whose height and speed scale with the fryer's HeatPercent. Per-face normals are then
 * rebuilt, and the color, key direction and key color are pushed to a per-instance material.
 */
using UnityEngine;

public class FryerOil : MonoBehaviour 
{
	public float WarmupTime = 1;
	public float MaxWaveHeight = 1;
	public float MaxTimeSpeed = 5;
	public float SwitchColorDuration = 2; 

	public Color BaseColor;
	public Color KeyColor;
	public Transform KeyTransform;

	private MeshFilter mf;
	private Mesh mesh;

	private Vector3[] verticesOrg;
	private Vector3[] verticesBuffer;

	private int[] indices;

	private Vector3[] normals;

	public AnimationCurve WarmUpCurve;


	private Material mat;
	private int _Color;
	private int _KeyColor;
	private int _KeyDir;

	private DeepFryerController dfc;
	private float t;

	public Color Color 
	{ 
		get
		{
			return color;
		}
	}

	private Color color;

	// Use this for initialization
	void Start () 
	{
		mf = GetComponent<MeshFilter>();
		mesh = mf.mesh.Clone();
		mesh.MarkDynamic();
		indices = mesh.GetIndices(0);
		normals = mesh.normals;
		// verticesOrg keeps the rest positions; verticesBuffer is a separate array that is
		// rewritten every frame.
		verticesOrg = mesh.vertices;
		
		verticesBuffer = mesh.vertices;

		mf.mesh = mesh;

		mat = new Material(renderer.material);
		renderer.material = mat;

		_Color = Shader.PropertyToID("_Color");
		_KeyColor = Shader.PropertyToID("_KeyColor");
		_KeyDir = Shader.PropertyToID("_KeyDir");

		dfc = SingleBehaviour<DeepFryerController>.Instance;

		t = 0;

		color = BaseColor;
	}
	
	// Update is called once per frame
	void Update () 
	{
		float heatPercent = dfc.HeatPercent;

		float maxWaveHeight = MaxWaveHeight * heatPercent;
		float maxTimeSpeed = MaxTimeSpeed * heatPercent;

		// The wave phase advances faster when hot; for example, heat 0.5 with MaxTimeSpeed 5 adds
		// 2.5 per second.
		t += Time.deltaTime * maxTimeSpeed;

		for(int f = 0; f< verticesOrg.Length; ++f)
		{
			Vector3 p = verticesOrg[f];
			
			p.x = Mathf.Lerp(p.x, p.x, 25 * Time.deltaTime);
			p.z = Mathf.Lerp(p.z, p.z, 25 * Time.deltaTime);

			// Height is (sin(x + t) + cos(z + t)) times the scaled height, so it spans plus or
			// minus 2 * MaxWaveHeight * heat; the original y is discarded.
			p.y = Mathf.Sin (p.x+t)*maxWaveHeight; 
			p.y += Mathf.Cos(p.z+t)*maxWaveHeight; 
			
			verticesBuffer[f] = p;
		}


		mesh.vertices = verticesBuffer;


		//Update Normals
		for(int f = 0; f< indices.Length; f+=3)
		{
			int v1 = indices[f+0];
			int v2 = indices[f+1];
			int v3 = indices[f+2];

			Vector3 p1 = verticesBuffer[v1];
			Vector3 p2 = verticesBuffer[v2]-p1;
			Vector3 p3 = verticesBuffer[v3]-p1;

			Vector3 n = Vector3.Cross(p2, p3).normalized;

			normals[v1]=n;
			normals[v2]=n;
			normals[v3]=n;

		}

		mesh.normals = normals;

		
		mat.SetColor(_Color, color);
		mat.SetVector(_KeyDir, -KeyTransform.forward);

		// Premultiplies the key color by its alpha and sends the result with alpha 1.
		mat.SetColor(_KeyColor, new Color(KeyColor.r*KeyColor.a, KeyColor.g*KeyColor.a, KeyColor.b*KeyColor.a, 1));
	}

	void OnDrawGizmos()
	{
		if(KeyTransform!=null)
		{
			Gizmos.color = KeyColor;
			Gizmos.DrawWireSphere(KeyTransform.position, 1);
			DrawArrow.ForGizmo(KeyTransform.position, KeyTransform.forward*10, 2, 20);
		}
	}
}
