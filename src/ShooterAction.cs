/*
 * Ties the flamethrower in a child object to the main action: a press or held pulse switches it on
 * and releasing the button switches it off. The extra action does nothing.
 */
using UnityEngine;

public class ShooterAction : GenericAction
{
    private Flamethrower _flamethrower;

    protected override void Start()
    {
        base.Start();
        _flamethrower = GetComponentInChildren<Flamethrower>();
    }

    protected override void PerformAction()
    {
        _flamethrower.StartEmmiting();
    }

    protected override void ReleaseAction()
    {
        _flamethrower.StopEmmiting();
    }

    protected override void PerformExtraAction()
    {
    }

    protected override void ReleaseExtraAction()
    {
    }
}
