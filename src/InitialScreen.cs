/*
 * Start runs as a coroutine that checks once per frame for the Return key and then loads scene
 * index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class InitialScreen : MonoBehaviour
{
    IEnumerator Start()
    {
        while (!Input.GetKeyDown(KeyCode.Return))
        {
            yield return null;
        }
        SceneManager.LoadScene(1);
    }
}
