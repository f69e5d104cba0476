/*
 * Turns the mecha gradually toward the aim direction instead of snapping, moving its up vector by
 * at most RotationSpeed units per second.
 */
using UnityEngine;

public class MechaRotation : GenericRotation
{
    public float RotationSpeed = 1f;

    protected override void MouseRotation()
    {
        var direction = ((Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) - (Vector2)transform.position).normalized;
        // MoveTowards travels the straight line between the vectors, so with RotationSpeed 1 a
        // half turn (distance 2) takes about two seconds.
        transform.up = Vector2.MoveTowards(transform.up, direction, RotationSpeed * Time.deltaTime);
    }

    protected override void JoystickRotation()
    {
        if (_playerInput.RightStickHorizontal != 0 || _playerInput.RightStickVertical != 0)
        {
            var joystickPos = (Vector2)transform.position + new Vector2(_playerInput.RightStickHorizontal, _playerInput.RightStickVertical);
            var direction = (joystickPos - (Vector2)transform.position).normalized;
            transform.up = Vector2.MoveTowards(transform.up, direction, RotationSpeed * Time.deltaTime);
        }
    }
}
