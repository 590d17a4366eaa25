/*
 * A tray spot that turns a food game object into tray food, destroys the source object and plays
 * the add sound; detaching only removes the food from TrayFoods.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrayPlate : TraySpot
{
    public override TrayFood AddFood(FoodGameObject fgo, float extraRotation = 0)
    {
        TrayFood retTrayFood = AddTrayFood(fgo);
        SingleBehaviour<FoodController>.Instance.DestroyFoodGameObject(fgo);
        SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<GameAudioHub>.Instance.AddFoodToTrayPlate);
        return retTrayFood;
    }

    internal override void DetachFood(TrayFood trayFood)
    {
        TrayFoods.Remove(trayFood);
    }

    internal bool GotFood()
    {
        return TrayFoods.Count != 0;
    }
}
