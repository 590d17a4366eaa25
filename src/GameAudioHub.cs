/*
 * Scene-wide singleton that holds the game's sound assets, set in the inspector. Other components
 * read a field and pass it to SimplyAudio, as TrayButton does with PlayEffect. Fields are grouped
 * by feature. One-shot sounds are typed SAEffect and continuous ones SALoop, so a caller must
 * choose the field whose type matches the playback it uses.
 */
using UnityEngine;

public class GameAudioHub : SingleBehaviour<GameAudioHub> {

	/// <summary>
	/// Impacts of food against different surfaces.
	/// </summary>
	public SAEffect FoodHitWall;
	public SAEffect FoodHitFood;
	public SAEffect FoodHitPlate;
	public SAEffect FoodHitMetal;

	public SAEffect PlateHitWall;

	public SAEffect FoodSelectPop;	
	
	public SAEffect FoodStartScaleAttachment;
	public SAEffect FoodCancelScaleAttachment;
	
	public SAEffect FoodRoughness;
	
	public SAEffect FoodAttached ;
	public SAEffect FoodDettached ;
	
	/// <summary>
	/// Menu and navigation button clicks.
	/// </summary>
	public SAEffect BackButton;
	public SAEffect PlayButton;
	public SAEffect ToolBackButton;
	public SAEffect CharacterSelectButton;
	
	/// <summary>
	/// Tray motion and moving food on or off the tray plate. TrayOpenButton and TrayCloseButton are
	/// played by TrayButton.
	/// </summary>
	public SAEffect TrayOpen;
	public SAEffect TrayClose;
	public SAEffect TrayCloseButton;
	public SAEffect TrayOpenButton;
	public SAEffect PickupFoodFromTrayPlate;
	public SAEffect AddFoodToTrayPlate;
	
	public SAEffect FridgeClose;
	public SAEffect FridgeOpen;
	
	public SAEffect ShelfOpen;
	public SAEffect ShelfClose;
	
	public SALoop FridgeAmbiace;
	public SAEffect PutDownTrayItem;
	public SAEffect GlassHitTable;
	
	public SAEffect FridgePutBackFood;
	
	/// <summary>
	/// Sword swipes and the results of a cut.
	/// </summary>
	public SALoop NinjaSwordSwipeLoop;
	public SALoop NinjaSwordFastSwipeLoop;
	public SAEffect NinjaSwordFastCut;
	public SAEffect PerformedCutFood;
	public SAEffect FailedCutFood;
	public SAEffect CutTrashFood;
	public SAEffect FoodCut;
	
	public SAEffect OvenClose;
	public SAEffect OvenOpen;
	
	public SAEffect EggClockRing;
	public SAEffect EggClockWind;
	
	public SALoop TickingNoiseLoop;
	
	public SALoop BlendingFoodLoop;
	public SALoop BlendingEmptyLoop;
	
	public SALoop WaterTapLoop;
	public SALoop WaterTapDragLoop;
	public SAEffect WaterTapRelease;
	
	public SAEffect JuicerCloseLid;
	public SALoop JuicerPourLoop;
	public SAEffect FoodInJuicer;
	public SAEffect JuicerSelected;
	public SAEffect JuicerButton;
	public SAEffect PuffEffect;
	
	/// <summary>
	/// Pot boiling: splashes, the boiling loop and its opening swell.
	/// </summary>
	public SAEffect WaterSplash;
	public SALoop BoilingWaterLoop;
	public SAEffect BoilingInitialCrescendo;
	public SAEffect FoodHitsPot;
	public SALoop MovementInWater;

	/// <summary>
	/// Pan frying with butter.
	/// </summary>
	public SAEffect ButterSplash;
	public SAEffect ButterBubblesTrail;
	public SAEffect FoodHitsPan;
	public SALoop FryingLoop;
	public SALoop MovementInPan;
	
	/// <summary>
	/// Deep fryer: oil, basket handling and the electrical hum.
	/// </summary>
	public SAEffect FoodHitsBasket;
	public SAEffect FoodHitsOil;
	public SALoop ElectricalHuming;
	public SALoop DeepFryingLoop;
	public SALoop DeepFryingFoodLoop;
	
	public SAEffect TouchDeepFryerBasket;
	public SAEffect LowerDeepFryerBasket;
	public SAEffect LiftDeepFryerBasket;

}
