/*
 * Turns one player's buttons and axes into per-frame fields that the movement, rotation and action
 * scripts read. Its execution order makes it run before default-order scripts each frame, so they
 * see this frame's values. AdditionalAxisID is appended to every Input Manager name, which gives
 * each player their own set. Holding Fire1 raises a one-frame ActionHeld pulse about every
 * ActionDelayMax seconds.
 */
using System.Collections;
using UnityEngine;

[DefaultExecutionOrder(-100)]
public class PlayerInput : MonoBehaviour
{
    public string AdditionalAxisID;
    public bool IsJoystick;

    [HideInInspector]
    public float Horizontal;
    [HideInInspector]
    public float Vertical;
    [HideInInspector]
    public float RightStickHorizontal;
    [HideInInspector]
    public float RightStickVertical;
    [HideInInspector]
    public bool ActionPressed;
    [HideInInspector]
    public bool ExtraActionPressed;
    [HideInInspector]
    public bool ActionReleased;
    [HideInInspector]
    public bool ExtraActionReleased;
    [HideInInspector]
    public bool ActionHeld;
    [HideInInspector]
    public bool ExtraActionHeld;
    [HideInInspector]
    public float ActionDelay;
    public float ActionDelayMax = 0.5f;
    [HideInInspector]
    public float ExtraActionDelay;
    public float ExtraActionDelayMax = 0.5f;

    private bool _readyToClear;

    void Start()
    {
        StartCoroutine(CountActionDelay());
        StartCoroutine(CountExtraActionDelay());
    }

    void Update()
    {
        ClearInput();
        HandleInput();
    }

    private void FixedUpdate()
    {
        _readyToClear = true;
    }

    private void LateUpdate()
    {
        // Resetting here, after every script's Update, makes each held pulse last exactly one
        // frame.
        ActionHeld = false;
        ExtraActionHeld = false;
    }

    /// <summary>
    /// Zeroes the axes and one-frame flags, but only if a physics step has run since the last
    /// clear; otherwise it returns untouched. It leaves ActionHeld to LateUpdate.
    /// </summary>
    public void ClearInput()
    {
        if (!_readyToClear)
            return;

        Horizontal = 0f;
        Vertical = 0f;
        RightStickHorizontal = 0f;
        RightStickVertical = 0f;
        ActionPressed = false;
        ExtraActionPressed = false;
        ActionReleased = false;
        ExtraActionReleased = false;

        _readyToClear = false;
    }

    void HandleInput()
    {
        // GetAxisRaw gives unsmoothed values, and with AdditionalAxisID "2" this reads the axis
        // named Horizontal2.
        Horizontal = Input.GetAxisRaw($"Horizontal{AdditionalAxisID}");
        Vertical = Input.GetAxisRaw($"Vertical{AdditionalAxisID}");
        // Keyboard players never set the right-stick fields, so those keep whatever ClearInput
        // left.
        if (IsJoystick)
        {
            RightStickHorizontal = Input.GetAxisRaw($"RightHorizontal{AdditionalAxisID}");
            RightStickVertical = Input.GetAxisRaw($"RightVertical{AdditionalAxisID}");
        }
        ActionPressed = Input.GetButtonDown($"Fire1{AdditionalAxisID}");
        ExtraActionPressed = Input.GetButtonDown($"Fire2{AdditionalAxisID}");
        ActionReleased = Input.GetButtonUp($"Fire1{AdditionalAxisID}");
        ExtraActionReleased = false;
        // Example with ActionDelayMax 0.5: holding Fire1 sets ActionHeld on the first frame and
        // again each time CountActionDelay brings ActionDelay down to zero, about every half
        // second.
        if (Input.GetButton($"Fire1{AdditionalAxisID}") && ActionDelay <= 0)
        {
            ActionHeld = true;
            ActionDelay = ActionDelayMax;
        }
    }

    IEnumerator CountActionDelay()
    {
        while (true)
        {
            if (ActionDelay > 0)
            {
                ActionDelay -= Time.deltaTime;
            }
            yield return null;
        }
    }

    IEnumerator CountExtraActionDelay()
    {
        while (true)
        {
            if (ExtraActionDelay > 0)
            {
                ExtraActionDelay -= Time.deltaTime;
            }
            yield return null;
        }
    }
}
