/*
 * Drops copies of a prefab at random horizontal offsets from this spinning object, with Spawn
 * rescheduling itself after a random delay. After TimeToStop seconds a coroutine triggers the
 * disappear animation, then destroys the object, ending further spawns.
 */
using UnityEngine;
using System.Collections;

public class Spawner : MonoBehaviour
{
    public GameObject ToSpawnPrefab;
    public float TimeToStop = 10f;
    public float IntervalMin;
    public float IntervalMax;
    public float PositionMin;
    public float PositionMax;
    public float RotationSpeed;

    private Animator _animator;

    private void Start()
    {
        Spawn();
        StartCoroutine(SelfDestruction());
        
        // Assigned after starting the coroutine, which is safe because it first waits TimeToStop
        // before using the animator.
        _animator = GetComponentInChildren<Animator>();
    }

    private void Update()
    {
        transform.Rotate(0, 0, RotationSpeed * Time.deltaTime);
    }

    private void Spawn()
    {
        var rand = Random.Range(PositionMin, PositionMax);
        var pos = (Vector2)transform.position + Vector2.right * rand;
        Instantiate(ToSpawnPrefab, pos, Quaternion.identity);

        rand = Random.Range(IntervalMin, IntervalMax);
        Invoke(nameof(Spawn), rand);
    }

    private IEnumerator SelfDestruction()
    {
        yield return new WaitForSeconds(TimeToStop);

        _animator.SetTrigger("Disappear");

        yield return new WaitForSeconds(0.75f);

        Destroy(gameObject);
        
    }
}
