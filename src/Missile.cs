/*
 * Flies along its up axis at Speed. After TTL seconds, or on touching a collider tagged TargetTag,
 * it spawns ExplosionParticles, shakes the camera at CameraShakeLevel and destroys itself.
 */
using UnityEngine;

public class Missile : MonoBehaviour
{
    public float Speed;
    public float Damage;
    public string TargetTag;
    public float TTL = 3;
    public float ExplosionRadius;
    public LayerMask EnemyLayerMask;
    public int CameraShakeLevel;
    public GameObject ExplosionParticles;

    // Update is called once per frame
    void Update()
    {
        transform.position += transform.up * Speed * Time.deltaTime;

        TTL -= Time.deltaTime;
        // With the default TTL of 3, the missile explodes on its own after about three seconds.
        if (TTL < 0)
        {
            Explode();
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == TargetTag)
        {
            Explode();
            Destroy(gameObject);
        }
    }

    private void Explode()
    {
        Instantiate(ExplosionParticles, transform.position, Quaternion.identity);
        CameraBehavior.Instance.ShakeCamera(CameraShakeLevel);
    }
}
