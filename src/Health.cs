using UnityEngine;

public class Health : MonoBehaviour
{
    /// <summary>
    /// Static, so one subscriber list serves every enemy; Score listens here.
    /// </summary>
    public delegate void EnemyDeath(int points);
    public static EnemyDeath EnemyDeathDelegate;

    public float HealthPoints;
    public int Points;
    public GameObject DeathParticles;
    
    public void OnDamage(float damage)
    {
        // An enemy already at zero health is dying; further hits before its destroy do nothing.
        if (HealthPoints <= 0)
            return;

        HealthPoints -= damage;
        // Hits that drop health to zero or below fire the kill event, spawn particles and destroy
        // the enemy.
        if(HealthPoints <= 0)
        {
            EnemyDeathDelegate?.Invoke(Points);

            Instantiate(DeathParticles, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
