/*
 * Lets a spice item on the tray be pressed, dragged off the tray and shaken over food. A press on
 * its box collider claims the touch in LIMITED mode and starts LongTouch. Holding for 0.2 s,
 * moving over 1 vertically while long-pressing, or leaving the tray switches to FULL, while a
 * mostly sideways move hands the touch to TrayController. Outside the tray in FULL mode the item
 * turns over, shrinks and follows the finger, and each fall-then-rise of the shake emits
 * particles, plays a sound and spices what it hits. Without a touch, or after the tray closes, it
 * eases back to its stored local pose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrayItem : MonoBehaviour
{
    enum DragState
    {
        LIMITED,
        FULL
    }
    bool started = false;
    public SpiceTaste taste;
    public Animation LemonAnimation;
    public ParticleSystem particleSystem;
    public ParticleSystem burstParticleSystem;
    MeshFilter mf;
    Transform trans;
    BoxCollider boxCol;
    STTouch touch;
    /// <summary>
    /// Local pose captured in Start; Update eases back to it whenever no touch holds the item.
    /// </summary>
    Vector3 orgPos;
    Quaternion orgRot;
    Quaternion upsideDownRot;
    float orgScale;
    /// <summary>
    /// Last dragged position and the previous frame's y drop, used to find shake reversals;
    /// Vector3.zero in lastP marks that there is no previous frame.
    /// </summary>
    Vector3 lastP;
    float lastDiff;
    /// <summary>
    /// Time of the last shake; StartDrag sets it 10 s back, so the first shake is not held back by
    /// ShakeIntervalSpeed.
    /// </summary>
    float lastShake;
    bool waitingForSound;
    /// <summary>
    /// True while the dragged item is outside the tray collider; leaving or re-entering notifies
    /// TrayController once.
    /// </summary>
    bool outsideTray;
    float lastDrip;
    DragState dragState;
    Vector2 firstTouchPos;
    /// <summary>
    /// Set from a press until LongTouch is stopped; while set, hold movement decides between
    /// cancelling the long press and starting a full drag.
    /// </summary>
    bool longPressing;

    public float SoundEffectDelay;

    /// <summary>
    /// Odds for the fart sound: Random.Range(0, 4) picks 0 one time in 4.
    /// </summary>
    public int FartChansIn = 4;

    public int ShakeEmitRate = 10;
    public float ShakeIntervalSpeed = 0.1f;
    public float UpsideDownAngle = 180f;
    public SAEffect ShakeSoundEffect;
    public SAEffect FartSoundEffect;
    public int LemonMinDrop;
    public int LemonMaxDrop;
    public bool UseSplat;
    public bool UseLiquidColor = true;
    public Color LiquidColor = Color.white;
    public Color SplatColor;

    void Start()
    {
        if (started)
            return;
        started = true;
        boxCol = GetComponent<BoxCollider>();
        trans = transform;
        orgPos = trans.localPosition;
        orgRot = trans.localRotation;
        orgScale = trans.localScale.x;

        SingleBehaviour<SimplyTouch>.Instance.AddTouchDelegate(OnTouch, TouchPriority.TRAY_ITEMS);
        SingleBehaviour<TrayController>.Instance.OnTrayClose += OnTrayClose;
        particleSystem.GetComponent<ParticleDelegate>().OnParticleHit += OnParticleHit;
    }

    /// <summary>
    /// Dropping the touch makes Update ease the item home, and an item left outside the tray is
    /// reported as returned.
    /// </summary>
    void OnTrayClose()
    {
        touch = null;
        StopLongPress();
        if (outsideTray)
        {
            SingleBehaviour<TrayController>.Instance.OnTrayItemReturnedToTray(this);
            outsideTray = false;
        }
    }

    void OnDestroy()
    {
        if (SingleBehaviour<SimplyTouch>.Instance != null)
        {
            SingleBehaviour<SimplyTouch>.Instance.RemoveTouchDelegate(OnTouch);
        }
        if (SingleBehaviour<TrayController>.Instance != null)
        {
            SingleBehaviour<TrayController>.Instance.OnTrayClose -= OnTrayClose;
        }
    }

    public void OnTouch(List<STTouch> touches)
    {
        if (touch == null)
        {
            // Claims only a press whose ray hits this item's box collider.
            touch = SimplyTouch.FilterTouch(STTouchState.Press, CheckTouch);
            if (touch != null && !longPressing)
            {
                dragState = DragState.LIMITED;
                touch.Used = true;
                touch.UserData = this;
                waitingForSound = true;
                firstTouchPos =
                touch.ScreenPositionAtDepthOnPlane(SingleBehaviour<TrayController>.Instance.TrayShelf.position.z - 2f, SingleBehaviour<TrayCamera>.Instance.Cam);
                // Started by name so that StopLongPress can stop it with StopCoroutine(string).
                StartCoroutine("LongTouch");
            }
        }
        else if (touch.State == STTouchState.Release)
        {
            touch = null;
            // Resetting lastP keeps the next drag from counting a shake against a stale position.
            lastP = Vector3.zero;
            StopLongPress();
        }
        else if (touch.State == STTouchState.Hold && longPressing)
        {
            Vector3 touchPos = touch.ScreenPositionAtDepthOnPlane(SingleBehaviour<TrayController>.Instance.TrayShelf.position.z - 2f);
            // A sideways move over 0.5 cancels the long press and leaves LIMITED mode to Update's
            // sideways check; a vertical move over 1 switches to FULL.
            if (Mathf.Abs(touchPos.x - firstTouchPos.x) > .5f)
            {
                StopLongPress();
            }
            if (Mathf.Abs(touchPos.y - firstTouchPos.y) > 1f && touch != null)
            {
                dragState = DragState.FULL;
                StopLongPress();
            }
        }
        else if (touch.State == STTouchState.Hold && TouchOutsideTrayFilter(touch))
        {
            // Any held touch that leaves the tray switches to FULL and takes the touch from the
            // tray scroll.
            dragState = DragState.FULL;
            SingleBehaviour<TrayController>.Instance.LoseScrollTouch();
        }
    }

    bool TouchOutsideTrayFilter(STTouch touch)
    {
        RaycastHit hit;
        return !SingleBehaviour<TrayController>.Instance.TrayCollider.Raycast(touch.ToRay(), out hit, 1000f);
    }

    void StopLongPress()
    {
        StopCoroutine("LongTouch");
        longPressing = false;
    }

    IEnumerator LongTouch()
    {
        longPressing = true;
        yield return new WaitForSeconds(.2f);
        if (touch != null && touch.State == STTouchState.Hold)
        {
            SingleBehaviour<TrayController>.Instance.LoseScrollTouch();
            dragState = DragState.FULL;
        }
    }

    bool CheckTouch(STTouch touch)
    {
        RaycastHit hit;
        return boxCol.Raycast(touch.ToRay(SingleBehaviour<TrayCamera>.Instance.Cam), out hit, 1000f);
    }

    void Update()
    {
        if (SingleBehaviour<ToolRootController>.Instance == null)
        {
            return;
        }

        Vector3 touchPos;
        Vector3 position = trans.localPosition;
        Quaternion rot = trans.localRotation;
        float scale = trans.localScale.x;
        // At 60 fps this closes half of the remaining gap each frame.
        float lerpSpeed = Time.deltaTime * 30f;

        if (touch != null)
        {
            // While touched, the item is driven in world space; at rest it eases in local space.
            position = trans.position;

            touchPos = touch.ScreenPositionAtDepthOnPlane(SingleBehaviour<TrayController>.Instance.TrayShelf.position.z - 2f, SingleBehaviour<TrayCamera>.Instance.Cam);
            if (dragState == DragState.LIMITED)
            {
                // Same sideways test as for tray food: e.g. a delta of (-1, -0.5) passes the touch
                // to TakeDrag and leaves the pose unchanged this frame.
                Vector2 dragDelta = firstTouchPos - new Vector2(touchPos.x, touchPos.y - 2f);
                if (Mathf.Abs(dragDelta.x * 100f) > Mathf.Abs(dragDelta.y * 100f))
                {
                    SingleBehaviour<TrayController>.Instance.TakeDrag(touch);
                    return;
                }
            }
            if (dragState == DragState.FULL)
            {
                RaycastHit hit;
                if (!SingleBehaviour<TrayController>.Instance.TrayCollider.Raycast(touch.ToRay(), out hit, 1000f))
                {
                    // The first frame outside the tray resets the drip timer and reports the move.
                    if (!outsideTray)
                    {
                        lastDrip = 0f;
                        SingleBehaviour<TrayController>.Instance.OnTrayItemMoved(this);
                    }

                    outsideTray = true;
                    // Rotates from the original pose by TrayItemAngleOffset about x and by
                    // UpsideDownAngle about z.
                    upsideDownRot = orgRot * Quaternion.Euler(SingleBehaviour<ToolRootController>.Instance.TrayItemAngleOffset, 0, UpsideDownAngle);
                    touchPos = touch.ScreenPositionAtDepthOnPlane(SingleBehaviour<ToolRootController>.Instance.TrayItemDepthOffset);
                    position = Vector3.Lerp(position, touchPos, lerpSpeed);
                    rot = Quaternion.Slerp(rot, upsideDownRot, lerpSpeed);
                    scale = Mathf.Lerp(scale, SingleBehaviour<ToolRootController>.Instance.TrayItemDownScale, lerpSpeed);
                    // A new random threshold of 1.5 to 2.3 s is drawn each frame, and the int
                    // Range excludes LemonMaxDrop.
                    if (taste == SpiceTaste.LEMON && Time.time - lastDrip > UnityEngine.Random.Range(1.5f, 2.3f))
                    {
                        lastDrip = Time.time;
                        particleSystem.Emit(UnityEngine.Random.Range(LemonMinDrop, LemonMaxDrop));
                    }
                    // d is the y drop since the last frame. Heights of 5, 4 and 4.5 give d = 1 and
                    // then -0.5, and with lastDiff 1 that rise after a fall counts as one shake.
                    float d = lastP.y - position.y;
                    if (Time.time - lastShake > ShakeIntervalSpeed && d < -0.001f && lastDiff > 0.001f && lastP != Vector3.zero)
                    {
                        if (taste == SpiceTaste.LEMON)
                        {
                            AnimationState state = LemonAnimation["Squeeze"];
                            state.time = 0f;
                            LemonAnimation["Squeeze"].speed =  2f;
                            LemonAnimation.Play("Squeeze");
                        }
                        Vector3 pos = particleSystem.transform.position;
                        // Sweeps a sphere of radius 0.1 forward for 100 units, from 50 units
                        // behind the emitter, against the food layer; a hit spices that food
                        // directly with a 30-particle burst.
                        if (Physics.SphereCast(pos - Vector3.forward * 50f, .1f, Vector3.forward, out hit, 100f, 1 << SingleBehaviour<FoodController>.Instance.FoodLayer))
                        {
                            burstParticleSystem.Emit(30);
                            SpiceFgoFromCollider(hit.collider, 5f, burstParticleSystem.transform.position, true);
                        }
                        else
                        {
                            particleSystem.Emit(ShakeEmitRate);
                        }
                        StartCoroutine("PlayAudioEffectDelayed");
                        lastShake = Time.time;
                    }
                    lastDiff = d;
                    lastP = position;
                }
                else
                {
                    if (outsideTray)
                    {
                        SingleBehaviour<TrayController>.Instance.OnTrayItemReturnedToTray(this);
                    }
                    outsideTray = false;
                    // Inside the tray the item follows the finger 4 units off the shelf plane,
                    // upright and at its original scale, and lastP is cleared so that leaving
                    // again starts a fresh shake.
                    touchPos = touch.ScreenPositionAtDepthOnPlane(SingleBehaviour<TrayController>.Instance.TrayShelf.position.z - 4f);
                    position = Vector3.Lerp(position, touchPos, lerpSpeed);
                    rot = Quaternion.Slerp(rot, orgRot, lerpSpeed);
                    scale = Mathf.Lerp(scale, orgScale, lerpSpeed);
                    lastP = Vector3.zero;
                }
            }
            trans.position = position;
        }
        else
        {
            position = trans.localPosition;
            position = Vector3.Lerp(position, orgPos, Time.deltaTime * 12.5f);
            rot = Quaternion.Slerp(rot, orgRot, Time.deltaTime * 12.5f);
            scale = Mathf.Lerp(scale, orgScale, lerpSpeed);
            trans.localPosition = position;
            lastP = Vector3.zero;
            if (waitingForSound)
            {
                // The put-down sound plays once, within 1.5 of home, and only after a full drag.
                if ((position - orgPos).magnitude < 1.5f && dragState == DragState.FULL)
                {
                    SingleBehaviour<SimplyAudio>.Instance.PlayEffect(SingleBehaviour<GameAudioHub>.Instance.PutDownTrayItem);
                    waitingForSound = false;
                }
            }
        }
        trans.localRotation = rot;
        trans.localScale = Vec3.Uniform(scale);
    }

    IEnumerator PlayAudioEffectDelayed()
    {
        yield return new WaitForSeconds(SoundEffectDelay);
        if (FartSoundEffect)
        {
            // With a fart effect set, it plays in 1 of every FartChansIn shakes on average and the
            // shake sound plays otherwise.
            SingleBehaviour<SimplyAudio>.Instance.PlayEffect(UnityEngine.Random.Range(0, FartChansIn) == 0 ? FartSoundEffect : ShakeSoundEffect);
        }
        else
        {
            SingleBehaviour<SimplyAudio>.Instance.PlayEffect(ShakeSoundEffect);
        }
    }

    /// <summary>
    /// Claims a touch passed in from outside OnTouch; dragState is left as it was.
    /// </summary>
    internal void StartDrag(STTouch touch)
    {
        this.touch = touch;
        touch.Used = true;
        touch.UserData = this;
        lastShake = Time.time - 10f;
    }

    void OnParticleHit(ParticleDelegate dl, ref ParticleSystem.CollisionEvent collisionEvent)
    {
        SpiceFgoFromCollider(collisionEvent.collider, 1f, collisionEvent.intersection, false);
    }

    /// <summary>
    /// Adds taste 1 to a FoodGameObject's root and, with UseSplat, splats the exact instance that
    /// was hit; a Liquid gets the color and taste 5.
    /// </summary>
    void SpiceFgoFromCollider(Collider collider, float amount, Vector3 intersection, bool projectIntersection)
    {
        FoodGameObject fgo = collider.GetComponent<FoodGameObject>();
        if (fgo != null)
        {
            fgo.Instance.RootAddSpiceTaste(taste, 1f);
            if (UseSplat)
            {
                FoodInstance hitInstance = fgo.FindFoodInstanceForColliderIncludeTrash(collider);
                if (hitInstance != null)
                {
                    hitInstance.RootAddSpiceSplat(SplatColor, intersection, projectIntersection);
                }
            }
        }
        Liquid liquid = collider.GetComponent<Liquid>();
        if (liquid != null)
        {
            if (UseLiquidColor)
            {
                liquid.AddSplatColor(LiquidColor);
            }
            liquid.AddSpiceTaste(taste, 5f);
        }
    }
}
