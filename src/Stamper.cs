/*
 * Logs the lever's name each time its toggle event fires, and unsubscribes when destroyed.
 */
using UnityEngine;

public class Stamper : MonoBehaviour
{
    public Lever MyLever;

    void Start()
    {
        MyLever.toggle += OnToggle;
    }

    private void OnDestroy()
    {
        MyLever.toggle -= OnToggle;
    }

    void OnToggle()
    {
        Debug.Log("Lever with name " + MyLever.name + " was toggled");
    }
}
