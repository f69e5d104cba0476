/*
 * Deals flame damage while switched on: StartEmmiting plays the particle system and enables the
 * trigger collider, and StopEmmiting stops both.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
[RequireComponent(typeof(CapsuleCollider2D))]
public class Flamethrower : MonoBehaviour
{
    public float Damage;
    private ParticleSystem _fireParticlesEmitter;
    private Collider2D _collider;
    
    // Start is called before the first frame update
    void Start()
    {
        _fireParticlesEmitter = GetComponent<ParticleSystem>();
        _collider = GetComponent<Collider2D>();
    }

    public void StartEmmiting()
    {
        _fireParticlesEmitter.Play();
        _collider.enabled = true;
    }

    public void StopEmmiting()
    {
        _fireParticlesEmitter.Stop();
        _collider.enabled = false;
    }

    /// <summary>
    /// This fires for every physics step the overlap lasts, so Damage is applied per step rather
    /// than per second, and an Enemy-tagged collider without Health is ignored.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.tag == "Enemy")
        {
            var lifeComponent = collision.GetComponent<Health>();
            if(lifeComponent)
            {
                lifeComponent.OnDamage(Damage);
            }
        }
    }
}
