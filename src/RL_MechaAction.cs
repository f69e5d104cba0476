/*
 * Controls a single-gun mecha that fires missiles on a cooldown. Its extra action ejects the
 * boarded engineer just as MechaAction does, resetting this object's PlayerInput and disabling
 * movement and rotation.
 */
using UnityEngine;

public class RL_MechaAction : GenericAction
{
    public GameObject MisslePrefab;
    public Transform Gun;
    public LayerMask TileMask;
    public int DamageToShip = 1;
    public float ShootDelay = 2;
    public GameObject CurrentPlayer; 

    private float _shootTimer;
    public AudioClip AudioClip;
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
        // The cooldown gates both presses and held pulses: with ShootDelay 2, holding fire
        // launches one missile and the pulses in the next two seconds do nothing.
        if (_shootTimer <= 0)
        {
            _animator.SetBool("IsShooting", true);
            Shoot(Gun.transform.position, Gun.transform.up);
            // StartCoroutine runs Delay up to its first yield at once, so _shootTimer is already
            // at ShootDelay before the next call.
            StartCoroutine(Delay());
        }
    }

    protected override void PerformExtraAction()
    {
        if (CurrentPlayer != null)
        {
            // The engineer is placed before it is reactivated, so it comes back where the mecha
            // stands.
            CurrentPlayer.transform.position = transform.position;
            CurrentPlayer.SetActive(true);
            var playerInput = GetComponent<PlayerInput>();
            playerInput.AdditionalAxisID = "";
            playerInput.enabled = false;
            playerInput.IsJoystick = false;
            playerInput.ClearInput();
            
            // EngineerAction only overwrites FoundMecha when it finds a mecha nearby, so clearing
            // it stops reboarding this mecha from out of range.
            CurrentPlayer.GetComponent<EngineerAction>().FoundMecha = null;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<MechaRotation>().enabled = false;
            GetComponent<GenericMovement>().enabled = false;
            CurrentPlayer = null;
        }
    }

    System.Collections.IEnumerator Delay()
    {
        _shootTimer = ShootDelay;
        while (_shootTimer > 0)
        {
            _shootTimer -= Time.deltaTime;
            yield return null;
        }
    }

    protected override void ReleaseAction()
    {
        _animator.SetBool("IsShooting", false);
    }

    protected override void ReleaseExtraAction()
    {
    }

    private void DamageTile()
    {
        var collisions = Physics2D.OverlapCircleAll(transform.position, 0.25f, TileMask);
        foreach (var collision in collisions)
        {
            var tile = collision.GetComponent<ShipTile>();
            if (tile != null)
            {
                tile.OnDamage(1);
            }
        }
    }

    private void Shoot(Vector2 origin, Vector2 direction)
    {
        // This object needs an AudioSource, because the clip is played on every launch.
        _audioSource.PlayOneShot(AudioClip);
        var bullet = Instantiate(MisslePrefab, origin, Quaternion.identity);
        bullet.transform.up = direction;
    }

    protected virtual void DamageGround()
    {
        var ground = Physics2D.OverlapCircleAll(transform.position, 0.5f, 256);
        foreach (var item in ground)
        {
            var tile = item.GetComponent<ShipTile>();
            if (tile != null)
            {
                tile.OnDamage(DamageToShip);
            }
        }
    }
}
