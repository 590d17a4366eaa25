/*
 * Animates a pot's water surface and tint. Each frame it evaluates WarmUpCurve over elapsed time,
 * writes the result into the boiler controller's BoillingPercentage (read by AnimateHeatBoiler),
 * and scales wave height and wave speed by it. Vertex heights come from a sine of x and a cosine
 * of z plus an accumulated phase, after which flat per-triangle normals are rebuilt. The tint
 * fades toward the boil color of the latest spawned food whose blueprint is not colorless, and
 * moves to another active colored food when that one is destroyed.
 */
using UnityEngine;


public class BoilWater : MonoBehaviour {
	public Color BaseColor;
	public Color KeyColor;
	public Transform KeyTransform;	

	private MeshFilter mf;
	private Mesh mesh;
	private Vector3[] verticesOrg;
	private Vector3[] verticesBuffer;

	public AnimationCurve WarmUpCurve;

	private int[] indices;
	private Vector3[] normals;

	private Material mat;
	
	private int _Color;
	private int _KeyColor;
	private int _KeyDir;

	private Color color;

	private Matrix4x4 l2w;
	
	public float WarmupTime = 1f;
	public float MaxWaveHeight = 1f;
	public float MaxTimeSpeed = 5f;
	public float SwitchColorDuration = 2f;

	private float t;
	private float startTime;
	
	private FoodInstance coloringFoodInstance;
	
	private Color colorTarget;
	private float switchColorTime;
	private Color lastColorTarget;
	
	public Color Color {
		get {
			return color;
		}
	}
	
	private BoilerController bc;

    #region Messages
	
	void Start () {
		mf = GetComponent<MeshFilter>();
		// Vertex edits go to this clone, which is assigned back to the filter; verticesOrg keeps
		// the rest shape and verticesBuffer receives the displaced positions each frame.
		mesh = mf.mesh.Clone();
		mesh.MarkDynamic();
		// Only submesh 0 is read, and its indices are walked in groups of three as triangles.
		indices = mesh.GetIndices(0);
		normals = mesh.normals;
		verticesOrg = mesh.vertices;
		verticesBuffer = mesh.vertices;

		mf.mesh = mesh;

		// The renderer gets a new material built from its current one, so the SetColor and
		// SetVector calls in Update change this copy.
		mat = new Material(renderer.material);
		renderer.material = mat;
		
		
		_Color		=	Shader.PropertyToID( "_Color" );
		_KeyColor	=	Shader.PropertyToID( "_KeyColor" );
		_KeyDir		=	Shader.PropertyToID( "_KeyDir" );
		
		l2w = transform.localToWorldMatrix;
		
		bc = SingleBehaviour<FryingPanController>.Instance as BoilerController;
		
		t = 0;
		startTime = Time.time;
		
		SingleBehaviour<FoodController>.Instance.OnFoodGameObjectSpawned += OnFoodGameObjectSpawned;
		SingleBehaviour<FoodController>.Instance.OnFoodGameObjectDestroyed += OnFoodGameObjectDestroyed;

		// With all three set to BaseColor, the fade in Update yields BaseColor until a colored
		// food arrives.
		color = lastColorTarget = colorTarget  = this.BaseColor;
	}

	/// <summary>
	/// Called when a food game object has spawned.
	/// </summary>
	/// <param name="fGo">The fGo spawned.</param>
	void OnFoodGameObjectSpawned (FoodGameObject fGo) {
		SetColoringFoodInstance( fGo.Instance );
	}

	/// <summary>
	/// Called when a food game object has been destroyed.
	/// </summary>
	void OnFoodGameObjectDestroyed (FoodInstance instance) {
		// Only the food currently tinting the water matters; the first active food not marked
		// colorless takes over, and if none qualifies the tint target stays unchanged.
		if( coloringFoodInstance == instance ) {
			if( SingleBehaviour<FoodController>.Instance.activeFood.Count > 0 ) {
				foreach( FoodInstance fInstance in SingleBehaviour<FoodController>.Instance.activeFood ) {
					if( !fInstance.OriginBlueprint.BoilColorless ) {
						SetColoringFoodInstance( fInstance );
						return;
					}
				}
			} else {
				coloringFoodInstance = null;
			}
		}
	}
	
	/// <summary>
	/// Sets the coloring food.
	/// </summary>
	void SetColoringFoodInstance (FoodInstance foodInstance) {
		// Colorless foods are ignored, so the water keeps its current target.
		if( foodInstance.OriginBlueprint.BoilColorless )
			return;
		
		switchColorTime = Time.time;
		coloringFoodInstance = foodInstance;
		// Fading from the current color rather than the old target avoids a jump when a switch
		// happens mid-fade.
		lastColorTarget = color;
		colorTarget = coloringFoodInstance.OriginBlueprint.BoilColor;
	}
	
	void OnDestroy() {
	}
	
	void Update() {
		
		// Example: with WarmupTime 1 and 0.5 seconds elapsed, the curve is sampled at 0.5.
		float warmupPercentage = WarmUpCurve.Evaluate((Time.time-startTime)/WarmupTime);
		
		bc.BoillingPercentage = warmupPercentage;
		
		float waveHeight = MaxWaveHeight*warmupPercentage;
		float timeSpeed = MaxTimeSpeed*warmupPercentage;
		
		// The phase accumulates, so a change in speed does not make the waves jump.
		t += Time.deltaTime*timeSpeed;
		
		for(int i=0;i<verticesOrg.Length;i++) {
			Vector3 v = verticesOrg[i];

			v.x = Mathf.Lerp( v.x, v.x, 25f * Time.deltaTime );
			v.z = Mathf.Lerp( v.z, v.z, 25f * Time.deltaTime );
			
			// Summing two terms lets a vertex reach up to twice waveHeight above or below zero.
			v.y = Mathf.Sin(v.x+t)*waveHeight;
			v.y += Mathf.Cos(v.z+t)*waveHeight;
			
			verticesBuffer[i] = v;

		}

		mesh.vertices = verticesBuffer;
		
		for(int i=0;i<indices.Length; i+=3) {
			int ia = indices[i+0];
			int ib = indices[i+1];
			int ic = indices[i+2];
			
			Vector3 a = verticesBuffer[ia];
			Vector3 b = verticesBuffer[ib];
			Vector3 c = verticesBuffer[ic];
			Vector3 ab = b-a;
			Vector3 ac = c-a;
			
			Vector3 n = Vector3.Cross(ab,ac).normalized;
			
			// A vertex shared by several triangles keeps the normal of the last one visited.
			normals[ia] = normals[ib] = normals[ic] = n;
		}
		
		mesh.normals = normals;
		
		// Example: with SwitchColorDuration 2, one second after a switch the color is halfway;
		// past the duration the fraction exceeds 1 and Color.Lerp clamps it to the target.
		color = Color.Lerp(lastColorTarget,colorTarget,((Time.time-switchColorTime)/SwitchColorDuration) );
		color.a = BaseColor.a;
		
		mat.SetColor( _Color, color );
		mat.SetVector( _KeyDir, -KeyTransform.forward );
		// The key color is premultiplied by its alpha and sent with alpha 1.
		mat.SetColor( _KeyColor, new Color( KeyColor.r*KeyColor.a, KeyColor.g*KeyColor.a, KeyColor.b*KeyColor.a, 1f ) );
	}

	private void OnDrawGizmos() {
		if( KeyTransform != null ) {
			Gizmos.color = KeyColor;
			Gizmos.DrawWireSphere( KeyTransform.position, 1f );
			DrawArrow.ForGizmo( KeyTransform.position, KeyTransform.forward * 10, 2f , 20 );
		}
	}

    #endregion
}
