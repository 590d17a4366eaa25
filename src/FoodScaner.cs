/*
 * While the juicer is in its Mixing state, each frame sweeps a sphere leftwards over the food
 * layer. Every food piece it touches is handed to the food controller's liquid path, and the hits'
 * averaged liquid colour and summed hull area are streamed out.
 */
using UnityEngine;

public class FoodScaner : MonoBehaviour {

	JuicerController jc;
	LiquidStream ls;
	FoodController fc;
	
	private float rayCastRadius;
	
	void Start () {
		jc = SingleBehaviour<JuicerController>.Instance;
		ls = SingleBehaviour<LiquidStream>.Instance;
		fc = SingleBehaviour<FoodController>.Instance;
		
		// The sphere radius is the height gap between this object and the mix limit.
		rayCastRadius = jc.MixLimit.position.y - transform.position.y;
	}
	// Update is called once per frame
	void Update () {
		if( jc.state != JuicerController.State.Mixing ) return;

		//Servicio que me da la info de los fooditem que estan en mi camion de escaneo
		RaycastHit[] hits = Physics.SphereCastAll(transform.position, rayCastRadius, Vector3.left * 20, 20, 1 << SingleBehaviour<FoodController>.Instance.FoodLayer );
		
		bool hitted = false;
		
		Color colorSum = Color.clear;
		int count = 0;
		float area = 0;
		foreach(RaycastHit hit in hits){
			FoodGameObject fgo = hit.collider.GetComponent<FoodGameObject>();
			if(fgo == null) {
				continue;
			}
			
			 
			hitted = true;
			colorSum += fgo.Instance.RootGetLiquidColor();
			area += fgo.Instance.HullArea;
			
			fc.MoveToLiquidFood(fgo.Instance);
			count++;
		}
		
		// hitted is set only after count rises, so the division below never sees a zero count.
		if(hitted ) {
			ls.StreamFood(colorSum/count,area);
		}
		
	}
	
	void OnDrawGizmos() {
		DrawArrow.ForGizmo(transform.position, Vector3.left * 20, Color.red, 1f, 20f);
		
	}
}
