/*
 * Pressing Escape invokes the methods subscribed to the toggle delegate.
 */
using UnityEngine;

public class Lever : MonoBehaviour
{
    public delegate void Toggle();

    public Toggle toggle;

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            toggle();
        }
    }
}
