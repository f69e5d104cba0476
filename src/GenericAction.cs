/*
 * Base class for player actions: each frame it reads the flags on this object's PlayerInput and
 * dispatches to the four abstract hooks in the order action, extra action, action release, extra
 * release. Subclasses that override Start must call base.Start so that the input gets cached.
 */
using UnityEngine;

public abstract class GenericAction : MonoBehaviour
{
    private PlayerInput _playerInput;

    protected abstract void PerformAction();
    protected abstract void PerformExtraAction();
    protected abstract void ReleaseAction();
    protected abstract void ReleaseExtraAction();

    protected virtual void Start()
    {
        _playerInput = GetComponent<PlayerInput>();
    }

    void Update()
    {
        if (_playerInput.ActionPressed || _playerInput.ActionHeld)
        {
            PerformAction();
        }

        if (_playerInput.ExtraActionPressed || _playerInput.ExtraActionHeld)
        {
            PerformExtraAction();
        }

        if (_playerInput.ActionReleased)
        {
            ReleaseAction();
        }

        if (_playerInput.ExtraActionReleased)
        {
            ReleaseExtraAction();
        }
    }
}
