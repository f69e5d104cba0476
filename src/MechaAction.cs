/*
 * Controls a twin-gun mecha while an engineer is aboard. The main action fires a bullet from each
 * gun and shakes the camera. The extra action ejects the engineer, returns this object's
 * PlayerInput to idle settings, and disables movement and rotation until the next boarding.
 */
using UnityEngine;

public class MechaAction : GenericAction
{
    public GameObject BulletPrefab;
    public Transform LeftGun;
    public Transform RightGun;
    public LayerMask TileMask;
    public int DamageToShip = 1;
    public GameObject CurrentPlayer;
    public AudioClip AudioClip;
    public int CameraShakeLevel;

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
        _animator.SetBool("IsShooting", true);
        // CameraShakeLevel indexes CameraBehavior's duration and amount arrays, so it must be in
        // range there.
        CameraBehavior.Instance.ShakeCamera(CameraShakeLevel);
        // This runs on each press and each held pulse, so holding fire gives a pair of shots about
        // every ActionDelayMax seconds.
        Shoot(LeftGun.transform.position, LeftGun.transform.up);
        Shoot(RightGun.transform.position, RightGun.transform.up);
    }

    protected override void PerformExtraAction()
    {
        if (CurrentPlayer != null)
        {
            CurrentPlayer.transform.position = transform.position;
            CurrentPlayer.SetActive(true);
            var playerInput = GetComponent<PlayerInput>();
            playerInput.AdditionalAxisID = "";
            playerInput.enabled = false;
            playerInput.IsJoystick = false;
            playerInput.ClearInput();

            // EngineerAction only overwrites FoundMecha when it finds a mecha nearby, so clearing
            // it here stops the engineer from boarding this mecha again from out of range.
            CurrentPlayer.GetComponent<EngineerAction>().FoundMecha = null;
            // Zeroing the velocity stops the body from drifting once GenericMovement no longer
            // sets it.
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<MechaRotation>().enabled = false;
            GetComponent<GenericMovement>().enabled = false;
            CurrentPlayer = null;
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
        if(_audioSource != null)
        {
            _audioSource.PlayOneShot(AudioClip);
        }
        var bullet = Instantiate(BulletPrefab, origin, Quaternion.identity);
        // The bullet spawns unrotated and is then turned so its up axis follows the gun.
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
