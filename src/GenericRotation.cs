/*
 * Points the object's up axis at the aim target each frame. Keyboard players aim at the mouse
 * cursor's world position and joystick players aim with the right stick. Both aim methods are
 * virtual, so MechaRotation can turn gradually instead.
 */
using UnityEngine;

public class GenericRotation : MonoBehaviour
{
    protected PlayerInput _playerInput;

    // Start is called before the first frame update
    void Start()
    {
        _playerInput = GetComponent<PlayerInput>();
    }

    void Update()
    {
        if (!_playerInput.IsJoystick)
        {
            MouseRotation();
        }
        else
        {
            JoystickRotation();
        }
    }

    protected virtual void MouseRotation()
    {
        var direction = ((Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) - (Vector2)transform.position).normalized;
        transform.up = direction;
    }

    protected virtual void JoystickRotation()
    {
        // With the stick at rest the facing is kept. The offset point minus the position is just
        // the stick vector, so (0.5, 0) aims along +x.
        if(_playerInput.RightStickHorizontal != 0 || _playerInput.RightStickVertical != 0)
        {
            var joystickPos = (Vector2)transform.position + new Vector2(_playerInput.RightStickHorizontal, _playerInput.RightStickVertical);
            var direction = (joystickPos - (Vector2)transform.position).normalized;
            transform.up = direction;
        }
    }
}
