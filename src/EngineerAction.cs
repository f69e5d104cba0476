/*
 * Drives the engineer: its main action repairs nearby ship tiles and its extra action boards a
 * nearby mecha. Boarding hands this player's axis suffix and joystick flag to the mecha's
 * PlayerInput and enables the mecha's movement and rotation. It then records this engineer on
 * whichever of MechaAction or RL_MechaAction the mecha has, and deactivates the engineer until
 * that component's extra action brings it back.
 */
using UnityEngine;

public class EngineerAction : GenericAction
{
    public GameObject FoundMecha;
    public bool OnMecha;
    public LayerMask TileMask;
    private AudioSource _audioSource;
    private Animator _animator;

    protected override void Start()
    {
        base.Start();
        _audioSource = GetComponent<AudioSource>();
        _animator = GetComponentInChildren<Animator>();
    }

    protected override void PerformAction()
    {
        _animator.SetTrigger("Repair");
        // This runs on each press and on each held pulse from PlayerInput, so holding the button
        // repairs every tile within 0.25 units about once per ActionDelayMax.
        var collisions = Physics2D.OverlapCircleAll(transform.position, 0.25f, TileMask);
        foreach(var collision in collisions)
        {
            var tile = collision.GetComponent<ShipTile>();
            if(tile != null)
            {
                _audioSource.Play();
                tile.OnRepair();
            }
        }
    }

    protected override void PerformExtraAction()
    {
        if (OnMecha) return;

        var collisions = Physics2D.OverlapCircleAll(transform.position, 0.5f);
        foreach (var collision in collisions)
        {
            if (collision.tag == "Mecha")
            {
                // If several mechas are in range, the last one in the overlap result is the one
                // boarded.
                FoundMecha = collision.gameObject;
            }
        }

        if(FoundMecha != null)
        {
            var previous = GetComponent<PlayerInput>();
            var current = FoundMecha.GetComponent<PlayerInput>();

            current.AdditionalAxisID = previous.AdditionalAxisID;
            current.IsJoystick = previous.IsJoystick;
            current.enabled = true;
            previous.ClearInput();

            FoundMecha.GetComponent<GenericMovement>().enabled = true;
            FoundMecha.GetComponent<MechaRotation>().enabled = true;

            var mechaAction = FoundMecha.GetComponent<MechaAction>();
            if(mechaAction != null)
            {
                mechaAction.CurrentPlayer = gameObject;
            }

            var RL_mechaAction = FoundMecha.GetComponent<RL_MechaAction>();
            if (RL_mechaAction != null)
            {
                RL_mechaAction.CurrentPlayer = gameObject;
            }

            gameObject.SetActive(false);
        }
    }

    protected override void ReleaseAction()
    {
    }

    protected override void ReleaseExtraAction()
    {
    }
}
