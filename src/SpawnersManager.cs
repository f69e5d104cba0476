/*
 * Two seconds after start, repeatedly spawns the spawner prefab at a random spawn point, waiting a
 * delay chosen by CurrentLevel, which Update raises over time.
 */
using System.Collections;
using UnityEngine;

public class SpawnersManager : MonoBehaviour
{
    public GameObject SpawnerPrefab;

    public float[] DelaysToSpawn;

    public Transform[] SpawnPositions;

    public System.Collections.Generic.List<float> LevelIncreaseTimes;

    public int CurrentLevel;

    
    IEnumerator Start()
    {
        yield return new WaitForSeconds(2);
        StartCoroutine(SpawnersCoroutine());
    }

    void Update()
    {
        // With times [30, 60, 90], the level becomes 1 after 30s, then 2 after 60s, where it
        // stops.
        if (CurrentLevel < LevelIncreaseTimes.Count - 1)
        {
            if (Time.time > LevelIncreaseTimes[CurrentLevel])
            {
                CurrentLevel++;
            }
        }        
    }

    private IEnumerator SpawnersCoroutine()
    {
        int xRandom = Random.Range(0, SpawnPositions.Length);
        Vector3 spawnPosition = SpawnPositions[xRandom].position;
        Instantiate(SpawnerPrefab,
            spawnPosition, Quaternion.identity);
        // The delay is read each cycle, so a level change alters the next wait.
        yield return new WaitForSeconds(DelaysToSpawn[CurrentLevel]);
        StartCoroutine(SpawnersCoroutine());
    }
}
