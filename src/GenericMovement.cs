/*
 * Moves the body in FixedUpdate by setting its velocity straight from this object's PlayerInput
 * axes, and tells the animators whether it is moving.
 */
using UnityEngine;

public class GenericMovement : MonoBehaviour
{
    public float Speed = 10; 
    protected Rigidbody2D _rigidbody;
    protected PlayerInput _playerInput;
    private Animator _animator;
    public Animator FeetAnimator;

    // Start is called before the first frame update
    void Start()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        _playerInput = GetComponent<PlayerInput>();
        _animator = GetComponentInChildren<Animator>();
    }

    private void FixedUpdate()
    {
        Movement();
    }

    protected virtual void Movement()
    {
        // Normalizing keeps diagonals at the same speed: input (1, 1) with Speed 10 becomes about
        // (7.07, 7.07), which has length 10.
        Vector2 direction = new Vector2(_playerInput.Horizontal, _playerInput.Vertical).normalized * Speed;
        _rigidbody.velocity = direction;

        // The animators get Speed as a 0 or 1 flag, not the real magnitude.
        if (_rigidbody.velocity != Vector2.zero)
        {
            _animator.SetFloat("Speed", 1);
            if(FeetAnimator != null)
            {
                FeetAnimator.SetFloat("Speed", 1);
            }
        }
        else
        {
            _animator.SetFloat("Speed", 0);
            if (FeetAnimator != null)
            {
                FeetAnimator.SetFloat("Speed", 0);
            }
        }
    }
}
