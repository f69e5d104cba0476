/*
 * Lives for TTL seconds and deals Damage once to each Enemy-tagged collider with Health that
 * enters its trigger. OnTriggerEnter2D does not repeat while the overlap lasts.
 */
using UnityEngine;

public class MissileExplosion : MonoBehaviour
{
    public float Damage;
    public float TTL;

    private void Update()
    {
        TTL -= Time.deltaTime;
        if(TTL <= 0)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Enemy")
        {
            var lifeComponent = collision.GetComponent<Health>();
            if (lifeComponent)
            {
                lifeComponent.OnDamage(Damage);
            }
        }
    }
}
