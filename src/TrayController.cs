using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tray: a shelf of plates that slides in when opened and out when closed, and scrolls
/// sideways under a touch that a tray food or item hands over. A press on a resting tray food
/// starts its limited drag, and a hold turns it into a full drag. Tray foods are drawn from here.
/// </summary>
public class TrayController : SingleBehaviour<TrayController>
{
    public delegate void TrayControllerDelegate();
    public event TrayControllerDelegate OnTrayClose;

    public Transform TrayShelf;
    public Collider TrayCollider;
    public TrayPlate[] Plates;
    public float LerpTime = .5f;
    public AnimationCurve FoodAbsorbCurve;
    public Vector3 OpenOffset;
    public float ScrollMin = -5f;
    public float ScrollMax = 0f;
    public float FullDragHoldTime = .2f;
    public int RenderQueue = 3000;

    Vector3 closedPosition;
    bool open;
    float openAmount;
    float scroll;
    STTouch scrollTouch;
    float scrollGrabX;
    STTouch pressTouch;
    TrayFood pressFood;
    float pressTime;
    List<TrayItem> movedItems = new List<TrayItem>();

    void Start()
    {
        closedPosition = TrayShelf.position;
        SingleBehaviour<SimplyTouch>.Instance.AddTouchDelegate(OnTouch, TouchPriority.TRAY_ITEMS);
    }

    void OnDestroy()
    {
        if (SingleBehaviour<SimplyTouch>.Instance != null)
        {
            SingleBehaviour<SimplyTouch>.Instance.RemoveTouchDelegate(OnTouch);
        }
    }

    public void Open()
    {
        open = true;
        SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<GameAudioHub>.Instance.TrayOpen);
        SingleBehaviour<GUIController>.Instance.trayButton.Hide();
    }

    public void Close()
    {
        open = false;
        SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<GameAudioHub>.Instance.TrayClose);
        SingleBehaviour<GUIController>.Instance.trayButton.Show();
        if (OnTrayClose != null)
        {
            OnTrayClose();
        }
    }

    /// <summary>
    /// The scene food goes onto the emptiest plate and plays the absorb arc there.
    /// </summary>
    public void AbsorbFood(FoodGameObject fgo)
    {
        GetAPlate().AddFood(fgo).SetArbsorbing();
    }

    /// <summary>
    /// The plate holding the fewest foods, the first of them on a tie.
    /// </summary>
    public TrayPlate GetAPlate()
    {
        TrayPlate plate = Plates[0];
        foreach (TrayPlate p in Plates)
        {
            if (p.TrayFoods.Count < plate.TrayFoods.Count)
                plate = p;
        }
        return plate;
    }

    public Quaternion GetPlateRotation()
    {
        return Plates[0].transform.rotation;
    }

    /// <summary>
    /// The touch scrolls the shelf from now on, keeping the grabbed point under it, until it is
    /// released or lost.
    /// </summary>
    public void TakeDrag(STTouch touch)
    {
        if (scrollTouch == touch)
            return;
        scrollTouch = touch;
        scrollGrabX = TouchX(touch) - scroll;
    }

    public void LoseScrollTouch()
    {
        scrollTouch = null;
    }

    public void OnTrayItemMoved(TrayItem item)
    {
        if (!movedItems.Contains(item))
            movedItems.Add(item);
    }

    public void OnTrayItemReturnedToTray(TrayItem item)
    {
        movedItems.Remove(item);
    }

    /// <summary>
    /// An unused press on a resting tray food starts that food's limited drag.
    /// </summary>
    void OnTouch(List<STTouch> touches)
    {
        if (pressTouch != null && pressTouch.State == STTouchState.Release)
            pressTouch = null;
        if (pressTouch != null)
            return;
        foreach (STTouch touch in touches)
        {
            if (touch.Used || touch.State != STTouchState.Press)
                continue;
            TrayFood food = FoodAt(touch);
            if (food != null)
            {
                food.StartVerticalDrag(touch);
                pressTouch = touch;
                pressFood = food;
                pressTime = Time.time;
                return;
            }
        }
    }

    TrayFood FoodAt(STTouch touch)
    {
        RaycastHit hit;
        Ray ray = touch.ToRay(SingleBehaviour<TrayCamera>.Instance.Cam);
        foreach (TrayPlate plate in Plates)
        {
            foreach (TrayFood food in plate.TrayFoods)
            {
                if (food.IsLayingStill() && food.collider.Raycast(ray, out hit, 1000f))
                    return food;
            }
        }
        return null;
    }

    float TouchX(STTouch touch)
    {
        return touch.ScreenPositionAtDepthOnPlane(TrayShelf.position.z - 2f, SingleBehaviour<TrayCamera>.Instance.Cam).x;
    }

    void Update()
    {
        // A pressed food still held, and not scrolling the shelf, is taken up in a full drag.
        if (pressTouch != null && pressTouch.State == STTouchState.Hold && pressTouch != scrollTouch && Time.time - pressTime >= FullDragHoldTime)
        {
            pressFood.StartFullDrag(pressTouch);
            pressTouch = null;
        }
        if (scrollTouch != null)
        {
            if (scrollTouch.State == STTouchState.Release)
                scrollTouch = null;
            else
                scroll = Mathf.Clamp(TouchX(scrollTouch) - scrollGrabX, ScrollMin, ScrollMax);
        }
        openAmount = Mathf.MoveTowards(openAmount, open ? 1f : 0f, Time.deltaTime / LerpTime);
        TrayShelf.position = closedPosition + OpenOffset * openAmount + new Vector3(scroll, 0f, 0f);
    }

    void LateUpdate()
    {
        int renderQueue = RenderQueue;
        int topRenderQueue = SingleBehaviour<FoodController>.Instance.TopRenderQueue;
        foreach (TrayPlate plate in Plates)
        {
            foreach (TrayFood food in plate.TrayFoods)
            {
                food.Render(ref renderQueue, ref topRenderQueue);
            }
        }
    }
}
