using UnityEngine;

/// <summary>
/// Boiler controller. This class controlls the food instances that are cooking at the boiler/pot.
/// It has an float field that encapsulates information regarding the boiling "food" state (See "BoilingPercentage" field).
/// Food instances that have the tag "Boiler" can access the boiling percentage by the following code: 
/// <code>
///	// To get access to the boiler controller (its a singleton.. :( )
///	BoilerController boilerController = SingleBehaviour<FryingPanController>.Instance as BoilerController;
/// // acess to the boiling percentage:
///	boilerController.BoillingPercentage;
/// </code>
/// </summary>
public class BoilerController : FryingPanController {
	
	/* Water simulation:
		1. Food hits water
		2. ApplyForceAt is called			
			Convert the FoodGameObject world position to a simple tovector2 and add it to the forcefield array member.
		3. OnUpdate
			Apply forcefield colliders in the force array member
	*/
	
	
	public MeshRenderer Water;
	[HideInInspector]
	public Vector2 WaterLimits;
	[HideInInspector]
	public Vector2 WaterSpeed;
	public int WaterLevels = 4;
	public int RadialForceFields = 8;
	public int RadiusForceFields = 3;
	//---------
	
	/// <summary>
	/// Percentage of boiling. It increases, from 0 to 1, while the water warms up.
	/// Food items that want to perform a special behaviour or need access to this field, should check for the Tag "Boiler" like the following example:
	/// 
	/// <code>
	///	// To get access to the boiler controller (its a singleton.. :( )
	///	BoilerController boilerController = SingleBehaviour<FryingPanController>.Instance as BoilerController;
	/// // acess to the boiling percentage... for example:
	///	instance.transform.localScale = instance.initialScale - instance.initialScale * 0.5f * boilerController.BoillingPercentage;
	/// </code>
	/// </summary>
	public float BoillingPercentage;
	
	private float levelLength;
	
	private Vector2[] ForceFields;
	private float initialFixedUpdate = -1;
	
	public float OverWaterZ;
	
	public AnimationCurve FloatingCurve;
	
	public B2DBody BackgroundCollider;

	public ParticleSystem[] BoilParticles;
	private float[] BoilParticlesInitRate;
	
	public ParticleSystem[] TopBoilParticles;
	private float[] TopBoilParticlesInitRate;
	
	public BoilWater BoilWater;
	
	public AnimationCurve BubblesCurve;
	public Transform BubblesTransform;

	public AnimationCurve BottomBubblesCrescendoCurve;
	public AnimationCurve TopBubblesCrescendoCurve;

	private SimplyAudio simplyAudio;
	private SAEffect splashEffect;
	private SAEffect foodPotCollisionEffect;
	private SALoop boilingLoop;
	private SALoop movementInWaterLoop;
	
	private SASource boilingLoopSource;
	private SASource movementInWaterLoopSource;
	private SASource steeringLoopSource;

	private float initialBoilingVolume;
	private float initialSplashVolume;

	private Vector3 prevTouchPos;
	private float boilingTouchVolume;
	
	#region Messages
	
	void Start () {
		
		base.Start();
		//cast the coordinates:
		Bounds waterb = Water.bounds;
		
		Vector3 wcenter = Water.transform.TransformPoint(waterb.center);
		
		OverWaterZ = -10;
		
		// Limits are z values at 10% and 50% of the water's y extent past its centre z; e.g.
		// centre z 0 and extent 10 give (1, 5).
		WaterLimits = new Vector2(wcenter.z+waterb.extents.y*0.1f,wcenter.z+waterb.extents.y*0.5f);
		
		// e.g. limits (1, 5) with 4 levels give 1 per level.
		levelLength = (WaterLimits.y - WaterLimits.x)/WaterLevels;
		
		// One cell per sector and ring, e.g. 8 by 3 gives 24. Index is sector * RadiusForceFields
		// + ring.
		ForceFields = new Vector2[RadialForceFields*RadiusForceFields];
		
		CookingEffect = ToolEffect.BOILING;

		// Inspector rates are kept as the full-boil values; Update scales them by the crescendo
		// curves.
		BoilParticlesInitRate = new float[BoilParticles.Length];
		for( int i = 0; i < BoilParticlesInitRate.Length; i++ )
			BoilParticlesInitRate[i] = BoilParticles[i].emissionRate;

		TopBoilParticlesInitRate = new float[TopBoilParticles.Length];
		for( int i = 0; i < TopBoilParticlesInitRate.Length; i++ )
			TopBoilParticlesInitRate[i] = TopBoilParticles[i].emissionRate;

		GameAudioHub gah = SingleBehaviour<GameAudioHub>.Instance;
		
		splashEffect = gah.WaterSplash;
		
		boilingLoop = gah.BoilingWaterLoop;

		movementInWaterLoop = gah.MovementInWater;

		foodPotCollisionEffect = gah.FoodHitsPot;
		
		simplyAudio = SingleBehaviour<SimplyAudio>.Instance;

		// Base volumes saved here are written back in OnDestroy.
		if( boilingLoop != null )
			initialBoilingVolume = boilingLoop.BaseVolume;
		
		if( splashEffect != null )
			initialSplashVolume = splashEffect.BaseVolume;

	}
	
	/// <summary>
	/// A level covers only the lower half of its band; e.g. levelLength 1 and level 2 give (x+2,
	/// x+2.5). waterLevel is not range-checked.
	/// </summary>
	public Vector2 GetWaterLevelLimits(int waterLevel) {
		float levelMin = WaterLimits.x + levelLength*waterLevel;
		return new Vector2(levelMin,levelMin + levelLength*0.5f);
	}
	
	private float waterMovementVolume;
	private float boilingVolume;

	public void Update () {

		// Read before base.Update runs; it is the origin of the touch force below.
		Vector3 worldpos = prevPos;

		base.Update();

		float totalForce = 0;

		for(int i=0;i<ForceFields.Length;i++) {
			// Each cell decays toward zero by a fraction deltaTime per frame.
			ForceFields[i] = Vector3.Slerp(ForceFields[i],Vector3.zero,Time.deltaTime*1f);
			totalForce += ForceFields[i].sqrMagnitude;
		}

		// Follows total squared force only while nothing touches: 0.2 at 2.5, capped at 0.4 from 5
		// upward, smoothed at rate 5 per second.
		waterMovementVolume = Mathf.Lerp( waterMovementVolume, touch!=null ? 0f : Mathf.Lerp( 0f, 0.4f, totalForce / 5f ), Time.deltaTime * 5f );

		// Below 0.1 the drift stays silent.
		if( waterMovementVolume > 0.1f ) {
			steeringLoopSource = simplyAudio.PlayLoop( movementInWaterLoop, steeringLoopSource, waterMovementVolume, 1f );
		}

		if(touch!=null) {
			Vector3 pos = touch.ScreenPositionAtDepthOnPlane( 0 );
			
			float touchMovement = Vector3.Distance( prevTouchPos, pos );

			float velocityVolume = ( touchMovement / Time.deltaTime * 0.02f ) / 1.5f ;

			// Finger moves under 0.01 units per frame count as still and play no sound.
			if( touchMovement < 0.01f )
				velocityVolume = 0;

			if( velocityVolume != 0 ) {
				movementInWaterLoopSource = simplyAudio.PlayLoop( movementInWaterLoop, movementInWaterLoopSource, velocityVolume );
			}

			prevTouchPos = pos;

			// Force is finger minus pan position, scaled by 20 * deltaTime; z is dropped.
			ApplyForceAt(null, ( pos - worldpos ) * ( 20f * Time.deltaTime ), touch.ScreenPositionAtDepthOnPlane( 0 ) );
		}

		for( int i = 0; i < BoilParticlesInitRate.Length; i++ )
			BoilParticles[i].emissionRate = Mathf.Lerp( 0, BoilParticlesInitRate[i], BottomBubblesCrescendoCurve.Evaluate( BoillingPercentage ) );
		
		for( int i = 0; i < TopBoilParticlesInitRate.Length; i++ )
			TopBoilParticles[i].emissionRate = Mathf.Lerp( 0, TopBoilParticlesInitRate[i], TopBubblesCrescendoCurve.Evaluate( BoillingPercentage ) );

		// Peaks at half the saved volume when BoillingPercentage reaches 1.
		float boilVolume = Mathf.Lerp( 0, initialBoilingVolume, BoillingPercentage * 0.5f );

		boilingLoopSource = simplyAudio.PlayLoop( boilingLoop, boilingLoopSource, boilVolume, 1 );

		ApplyCookiingEffect();

			
	}

	public void ApplyForceAt( FoodGameObject fgo, Vector2 force, Vector2 pos ) {

		int forceIndex = this.PosToForceIndex( pos ); 

		// e.g. at 60 fps a single push adds at most 0.25; the stored cell is capped at magnitude
		// 2.
		force = Vector2.ClampMagnitude( force, Time.deltaTime * 15f ); //15 is the maximum force that the player could apply to the water by finger movement.. 
		
		ForceFields[forceIndex] = Vector2.ClampMagnitude( ForceFields[forceIndex] + force, 2);
	}

	protected override void OnTouch ()
	{
		simplyAudio.PlayEffect(splashEffect, 1f, -1f );
		
		// Ripple takes the water's current tint.
		SingleBehaviour<ParticleHub>.Instance.FireEffect( ref SingleBehaviour<ParticleHub>.Instance.BoilingRipple, prevPos, BoilWater.Color );


	}


	/// <summary>
	/// Inverse of PosToForceIndex: sector is i / RadiusForceFields, ring the remainder. Ring r sits
	/// at r / RadiusForceFields of PanRadius, so ring 0 is the centre.
	/// </summary>
	private Vector3 ForceIndextoPos(int i) {
		
		int radialindex = Mathf.FloorToInt(i/RadiusForceFields);
		int radiusindex = i - radialindex*RadiusForceFields;
		
		float angle = (2*Mathf.PI/RadialForceFields)*radialindex;
		float dist = PanRadius/RadiusForceFields*radiusindex;
		
		return PanTransform.position + new Vector3( dist*Mathf.Cos(angle), dist*Mathf.Sin(angle), OverWaterZ);
	}

	protected override void OnFoodCollision (FoodGameObject fgo, Vector2 speed)
	{
		if( speed.magnitude > MinSpeedForFeedback ) {

			// Can exceed 1; the Lerps below clamp it, so particles stay between 5 and 10.
			float normalizedSpeed = speed.magnitude / SpeedForMaxRotation;

			
			float particleAmount = Mathf.Lerp( 5, 10, normalizedSpeed );
			
			Vector3 fpos = Vec3.New( fgo.GetCenterInWorld() - PanTransform.position, 0f );
			
			Vector3 wallDecalPos = PanTransform.position + fpos.normalized * PanRadius;
			
			// Spawns on the pan wall in the food's direction, 5 units below WaterLimits.x in z.
			Vector3 particlePos =  new Vector3( wallDecalPos.x, wallDecalPos.y, WaterLimits.x - 5f );
			
			// lastCollisionSound is refreshed on every hit above the minimum speed, so hits under
			// 0.1 s apart stay silent.
			if( splashEffect != null && Time.time - fgo.lastCollisionSound > 0.1f ) {
				Vector3 food2PanNormalizedDir = fgo.trans.position - PanTransform.position;
				food2PanNormalizedDir.z = 0;
				food2PanNormalizedDir.Normalize();
				
				// Runs along the wall; only hits driven more into the wall than along it make a
				// sound.
				Vector3 upperDir = new Vector3( -food2PanNormalizedDir.y, food2PanNormalizedDir.x, 0 );
				
				float upperSpeed = Mathf.Abs( Vector3.Dot( speed, upperDir ) );
				
				float inwardsSpeed = Mathf.Abs( Vector3.Dot( speed, food2PanNormalizedDir ) );
				
				if( inwardsSpeed > upperSpeed )
					simplyAudio.PlayEffect( foodPotCollisionEffect, Mathf.Lerp( 0f, initialSplashVolume, normalizedSpeed * 0.8f ), -1f );
			}

			fgo.lastCollisionSound = Time.time;

			if( !limitParticles ) {
				
				Quaternion rmid = Quaternion.LookRotation( Vector3.Lerp( -fgo.trans.forward, Vec3.New( speed, 0f ).normalized, 0.5f ),  Vec3.New( speed, 0f ) );
				
				SingleBehaviour<ParticleHub>.Instance.FireEffect( ref SingleBehaviour<ParticleHub>.Instance.BoilingOverfillSplash, particlePos, BoilWater.Color, (int)particleAmount, rmid );
			}
		}
	}
	
	private int PosToForceIndex(Vector3 pos) {
		
		// Atan2 below negates this, so the angle runs from the centre toward pos, mapped to 0..2π.
		// Distance is clamped to PanRadius, so points outside fall in the outer ring.
		Vector3 posFromCenter = PanTransform.position - pos;
		posFromCenter.z = 0f;
		float rad = Mathf.Clamp(posFromCenter.magnitude,0,PanRadius);
		
		float angle = Mathf.Atan2(-posFromCenter.y,-posFromCenter.x); //why -x and -y? cause the resulting position has to go in the direction of the finger that's pushing.
		if(angle<0) angle+= 2*Mathf.PI; //map to 0 > 2pi
		
		// e.g. 3 rings, 8 sectors, pos at half radius and angle π/2: ring 1, sector 2, index 7.
		int radiusIndex 	= Mathf.Clamp( Mathf.FloorToInt( rad 	/ PanRadius 			/ (1f/RadiusForceFields			)	),0,RadiusForceFields-1	);
		int radialIndex 	= Mathf.Clamp( Mathf.FloorToInt( angle	/ (2*Mathf.PI/RadialForceFields)	),0,RadialForceFields-1	);
		
		return RadiusForceFields*radialIndex+radiusIndex;
	}

	public void OnDestroy() {

		if( boilingLoop != null )
			boilingLoop.BaseVolume = initialBoilingVolume;
		
		if( splashEffect != null )
			splashEffect.BaseVolume = initialSplashVolume;

		ParticleHub hub = SingleBehaviour<ParticleHub>.Instance;

		// The hub may already be gone during teardown.
		if( hub != null )
			hub.StopEffect( ref hub.BoilingOverfillSplash );

		base.OnDestroy();
	}
	
	public Vector2 GetForce(Vector2 pos) {
		return ForceFields[PosToForceIndex(pos)];
	}
    #endregion
}
