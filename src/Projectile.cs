/*
 * Moves along its up axis at Speed and is destroyed after TTL seconds. On touching a collider
 * tagged TargetTag, it applies Damage to that object's Health if there is one.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public float Speed;
    public float Damage;
    public string TargetTag;
    public float TTL = 3;

    // Update is called once per frame
    void Update()
    {
        transform.position += transform.up * Speed * Time.deltaTime;

        TTL -= Time.deltaTime;
        if(TTL < 0)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == TargetTag)
        {
            var lifeComponent = collision.GetComponent<Health>();
            if(lifeComponent)
            {
                lifeComponent.OnDamage(Damage);
            }

            // Any TargetTag hit removes the projectile, even when there is no Health to damage.
            Destroy(gameObject);
        }
    }
}
