using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A place on the tray that holds tray foods. Subclasses decide how a scene food is added and
/// detached; a tray food leaves the spot back into the tool through FoodController.
/// </summary>
public abstract class TraySpot : MonoBehaviour
{
    public TrayFood TrayFoodPrefab;
    public List<TrayFood> TrayFoods = new List<TrayFood>();

    public abstract TrayFood AddFood(FoodGameObject fgo, float extraRotation = 0);

    internal abstract void DetachFood(TrayFood trayFood);

    /// <summary>
    /// Makes a tray food for the scene food on this spot, at the spot's centre and as its child.
    /// </summary>
    protected TrayFood AddTrayFood(FoodGameObject fgo)
    {
        TrayFood trayFood = Instantiate(TrayFoodPrefab, transform.position, transform.rotation) as TrayFood;
        trayFood.transform.parent = transform;
        trayFood.Init(fgo.Instance, this, fgo.Scale.x);
        TrayFoods.Add(trayFood);
        return trayFood;
    }

    /// <summary>
    /// The tray food's instance goes back into the tool, dragged by the touch when one is given.
    /// Callers detach the tray food first and destroy it after.
    /// </summary>
    public void SpawnFood(TrayFood trayFood, STTouch touch = null)
    {
        SingleBehaviour<FoodController>.Instance.SpawnFood(trayFood.Instance, touch);
    }
}
