/*
 * When this object's trigger touches a collider tagged Spaceship that carries a ShipTile, it
 * damages that tile by Damage, spawns death particles and removes itself.
 */
using UnityEngine;

public class EnemyAction : MonoBehaviour
{
    public GameObject DeathParticles;
    public int Damage;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Spaceship")
        {
            var tile = collision.GetComponent<ShipTile>();
            if(tile != null)
            {
                tile.OnDamage(Damage);
                Instantiate(DeathParticles, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
        }
    }
}
