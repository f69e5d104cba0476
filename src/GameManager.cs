/*
 * Runs the game-over sequence: it shows the game-over screen and destroys each Spawner found along
 * with the SpawnersManager object. It then waits for the Return key and loads scene index 1. The
 * first instance to start becomes the static Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance; 
    public GameObject GameOverScreen;

    void Start()
    {
        if(Instance == null)
        {
            Instance = this;
        }
    }

    public void OnGameOver()
    {
        StartCoroutine(GameOverCoroutine());
    }

    IEnumerator GameOverCoroutine()
    {
        GameOverScreen.SetActive(true);

        var spawners = FindObjectsOfType<Spawner>();
        foreach(var spawner in spawners)
        {
            Destroy(spawner.gameObject);
        }

        var spawnersManager = FindObjectOfType<SpawnersManager>();
        Destroy(spawnersManager.gameObject);

        while (!Input.GetKeyDown(KeyCode.Return))
        {
            yield return null;
        }

        SceneManager.LoadScene(1);
    }
}
