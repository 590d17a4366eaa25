/*
 * Shows one food item resting on a tray spot and lets a touch tap it off or drag it away. Init
 * runs Start early, so the components exist before the food, spot and scale are stored. Touch
 * handling is registered one frame later. StartVerticalDrag and StartFullDrag hand it a touch;
 * Update then either passes a mostly sideways drag to TrayController, or follows the finger until
 * it leaves the tray, where the spot takes the food and this object is destroyed. Without a touch
 * it shrinks to fit and eases to its rest spot, optionally along an absorb arc, while Render culls
 * and draws the food instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrayFood : MonoBehaviour
{
    public delegate void TrayFoodDelegate();
    public enum DragState
    {
        LIMITED,
        FULL
    }

    /// <summary>
    /// Guards Start so that the early call from Init and Unity's own call set up the components
    /// only once.
    /// </summary>
    bool started = false;
    MeshFilter mf;
    Transform trans;
    FridgeDragable drag;
    BoxCollider boxCol;
    [HideInInspector]
    public FoodInstance Instance;
    [HideInInspector]
    public TraySpot Spot;
    public event TrayFoodDelegate Destroyed;

    /// <summary>
    /// The touch that drags this food; it is null while the food lies still, which IsLayingStill
    /// and Render both rely on.
    /// </summary>
    STTouch touch = null;
    float scale;
    bool absorbing = false;
    [HideInInspector]
    public DragState dragState;
    float firstTouchTime;
    Vector2 firstTouchPos;
    /// <summary>
    /// Difference between the touch's depth-0 point and firstTouchPos, so firstTouchPos plus this
    /// offset gives back the starting depth-0 x used by the tap test in OnTouch.
    /// </summary>
    Vector2 firstTouchPosOffset;
    float currentLerpTime;
    Vector3 absorbStartPosition;

    float fgoScaling;

    TrayShadow trayShadow;

    void Start()
    {
        if (started)
            return;
        started = true;
        mf = GetComponent<MeshFilter>();
        boxCol = GetComponent<BoxCollider>();
        drag = GetComponent<FridgeDragable>();
        trans = transform;
        trayShadow = GetComponentInChildren<TrayShadow>();
        scale = 1f;
        StartCoroutine(StartCO());
    }

    IEnumerator StartCO()
    {
        yield return new WaitForEndOfFrame();
        SingleBehaviour<SimplyTouch>.Instance.AddTouchDelegate(OnTouch, TouchPriority.TRAY_ITEMS);
    }

    void OnDestroy()
    {
        if (SingleBehaviour<SimplyTouch>.Instance != null)
        {
            SingleBehaviour<SimplyTouch>.Instance.RemoveTouchDelegate(OnTouch);
        }
        if (Destroyed != null)
        {
            Destroyed();
        }
    }

    public void OnTouch(List<STTouch> touches)
    {
        // Only a release ends the touch here. A release within 0.5 s, whose depth-0 x moved less
        // than 0.5 and whose ray still hits the tray, counts as a tap that lifts the food off the
        // spot.
        if (touch != null && touch.State == STTouchState.Release)
        {
            if (Time.time - firstTouchTime < .5f)
            {
                RaycastHit hit;
                if (Mathf.Abs(firstTouchPosOffset.x + firstTouchPos.x - touch.ScreenPositionAtDepthOnPlane(0f).x) < .5f && SingleBehaviour<TrayController>.Instance.TrayCollider.Raycast(touch.ToRay(), out hit, 1000f))
                {
                    SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<GameAudioHub>.Instance.PickupFoodFromTrayPlate);
                    Spot.DetachFood(this);
                    Spot.SpawnFood(this);
                    Destroy(gameObject);
                }
            }
            // Cleared on any release, tap or not, so Update stops following the finger.
            touch = null;
        }
    }
    public void Init(FoodInstance foodInstance, TraySpot traySpot, float fgoScale = 1f)
    {
        // Calling Start here fills boxCol before it is sized below; the started flag stops Unity's
        // later call from repeating the setup.
        Start();
        Instance = foodInstance;
        Spot = traySpot;
        boxCol.size = foodInstance.DisplayMesh.bounds.size;
        fgoScaling = fgoScale;
    }

    public void Render(ref int renderQueue, ref int topRenderQueue)
    {
        if (trans == null)
            return;
        // Negating, transforming and then flipping x and y leaves the transformed, scaled AABB
        // center with only its z negated, the same point GetCenter returns.
        Vector3 center = Instance.rootAABBCenter * fgoScaling;
        center *= scale;
        center = trans.TransformDirection(-center);
        center.x *= -1f;
        center.y *= -1f;
        // The cull radius is 0.55 of the largest AABB extent, e.g. a size of (2, 4, 1) gives a
        // radius of 2.2.
        if (SingleBehaviour<TrayCamera>.Instance.cullable.CullSphere(trans.position + center, Mathf.Max(Instance.rootAABBSize.x, Instance.rootAABBSize.y, Instance.rootAABBSize.z) * .55f))
        {
            Matrix4x4 mtx = trans.localToWorldMatrix;
            // While dragged, the food draws into FoodController's TopRenderQueue instead of the
            // queue passed in by the caller.
            if (touch != null)
            {
                Instance.RootRender(ref mtx, gameObject.layer, ref SingleBehaviour<FoodController>.Instance.TopRenderQueue, true);
            }
            else
            {
                Instance.RootRender(ref mtx, gameObject.layer, ref renderQueue, true);
            }
        }
    }

    void Update()
    {
        if (touch != null)
        {
            Vector3 position = transform.position;
            Vector3 touchPos = touch.ScreenPositionAtDepthOnPlane(SingleBehaviour<TrayController>.Instance.TrayShelf.position.z - 2f, SingleBehaviour<TrayCamera>.Instance.Cam);
            touchPos.y += SingleBehaviour<FoodController>.Instance.liftOffset;
            if (dragState == DragState.LIMITED)
            {
                // A mostly sideways move hands the touch to TrayController.TakeDrag and skips this
                // frame. E.g. firstTouchPos (0, 0) and a touch at (1, 2.5) give a delta of (-1,
                // -0.5), and 1 > 0.5 hands it over.
                Vector2 dragDelta = firstTouchPos - new Vector2(touchPos.x, touchPos.y - 2f);
                if (Mathf.Abs(dragDelta.x * 100f) > Mathf.Abs(dragDelta.y * 100f))
                {
                    SingleBehaviour<TrayController>.Instance.TakeDrag(touch);
                    return;
                }
            }
            if (dragState == DragState.FULL)
            {
                Vector3 center = Instance.rootAABBCenter;
                center = trans.TransformDirection(center);

                position = Vector3.Lerp(position, touchPos - center, Time.deltaTime * 10);
                trans.position = position;

                RaycastHit hit;
                // Once the touch ray leaves the tray collider, the spot is given this food and the
                // live touch, and this object is destroyed.
                if (!SingleBehaviour<TrayController>.Instance.TrayCollider.Raycast(touch.ToRay(), out hit, 1000f))
                {
                    Spot.DetachFood(this);
                    Spot.SpawnFood(this, touch);

                    touch = null;
                    Destroy(gameObject);
                }
                scale = Mathf.Lerp(scale, 1f, 10 * Time.deltaTime);
                trans.localScale = Vec3.Uniform(scale);
            }
        }
        else
        {
            Vector3 localPosition = transform.localPosition;
            // Fit scale is capped at 1: a size of (16, 4) with fgoScaling 1 gives min(0.5, 2, 1) =
            // 0.5.
            float min = Mathf.Min(8f / (Instance.rootAABBSize.x * fgoScaling), 8f / (Instance.rootAABBSize.y * fgoScaling), 1f);
            scale = Mathf.Lerp(scale, min, 10 * Time.deltaTime);
            trans.localScale = Vec3.Uniform(scale);
            Vector3 restPosition = Instance.rootAABBCenter * fgoScaling;
            restPosition *= scale;
            restPosition = trans.TransformDirection(-restPosition);
            restPosition.x *= -1f;
            if (absorbing)
            {
                currentLerpTime += Time.deltaTime;
                if (currentLerpTime > SingleBehaviour<TrayController>.Instance.LerpTime)
                {
                    currentLerpTime = SingleBehaviour<TrayController>.Instance.LerpTime;
                    absorbing = false;
                }
                // time reaches 1 halfway through LerpTime and 2 at its end before the curve is
                // applied; Vector3.Lerp clamps it to 0..1.
                float time = currentLerpTime / (SingleBehaviour<TrayController>.Instance.LerpTime * .5f);
                time = SingleBehaviour<TrayController>.Instance.FoodAbsorbCurve.Evaluate(time);
                Vector3 startOffset = absorbStartPosition + new Vector3(0f, .8f, 0f);

                // The nested lerps trace a quadratic Bezier from the start position, through a
                // point 0.8 above it, to the rest position.
                Vector3 rising = Vector3.Lerp(absorbStartPosition, startOffset, time);
                Vector3 landing = Vector3.Lerp(startOffset, restPosition, time);
                transform.localPosition = Vector3.Lerp(rising, landing, time);
            }
            else
            {
                localPosition = Vector3.Lerp(localPosition, restPosition, Time.deltaTime * 10);
                transform.localPosition = localPosition;
            }
        }
    }

    /// <summary>
    /// In a limited drag the touch can still be handed to the tray by a sideways move, and
    /// firstTouchTime feeds the tap test.
    /// </summary>
    internal void StartVerticalDrag(STTouch touch)
    {
        SetUpDraging(touch);
        firstTouchTime = Time.time;
        dragState = DragState.LIMITED;
    }

    void SetUpDraging(STTouch touch)
    {
        trayShadow.SetTargetAlpha(1f);
        this.touch = touch;
        firstTouchPos =
                touch.ScreenPositionAtDepthOnPlane(SingleBehaviour<TrayController>.Instance.TrayShelf.position.z - 2f, SingleBehaviour<TrayCamera>.Instance.Cam);
        firstTouchPosOffset = (Vector2)touch.ScreenPositionAtDepthOnPlane(0f) - firstTouchPos;
        touch.Used = true;
        touch.UserData = this;
    }

    /// <summary>
    /// A full drag follows the finger at once, plays the pickup sound and takes the touch away from
    /// the tray's scroll.
    /// </summary>
    internal void StartFullDrag(STTouch touch)
    {
        SetUpDraging(touch);
        SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<GameAudioHub>.Instance.PickupFoodFromTrayPlate);
        SingleBehaviour<TrayController>.Instance.LoseScrollTouch();
        dragState = DragState.FULL;
    }

    internal void SwitchPlate(TraySpot traySpot)
    {
        Spot = traySpot;
    }

    /// <summary>
    /// Restarts the absorb arc from the current local position; Update ends it once LerpTime has
    /// elapsed.
    /// </summary>
    public void SetArbsorbing()
    {
        absorbing = true;
        currentLerpTime = 0f;
        absorbStartPosition = transform.localPosition;
    }

    public Vector3 GetCenter()
    {
        Vector3 center = Instance.rootAABBCenter * fgoScaling;
        center *= scale;
        center = trans.TransformDirection(-center);
        center.x *= -1f;
        center.y *= -1f;
        return center;
    }

    public TrayShadow GetTrayShadow()
    {
        return trayShadow;
    }

    public bool IsLayingStill()
    {
        return touch == null;
    }
}
