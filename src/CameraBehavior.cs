/*
 * Jitters this object's local position for a while after ShakeCamera is called and otherwise holds
 * it at the position captured when the component was enabled. Callers pass a shake level, which
 * picks the entry in both ShakeDuration and ShakeAmount.
 */
using UnityEngine;

public class CameraBehavior : MonoBehaviour
{
    public static CameraBehavior Instance;
    public float[] ShakeDuration;
    public float[] ShakeAmount;

    private Vector3 _originalPos;
    private int _shakeLevel;
    private float _shakeTimer;

    private void Start()
    {
        if(Instance == null)
        {
            Instance = this;
        }
    }

    public void ShakeCamera(int shakeLevel)
    {
        _shakeLevel = shakeLevel;
        // A new call restarts the timer rather than adding to it, and the level must be a valid
        // index into both arrays.
        _shakeTimer = ShakeDuration[_shakeLevel];
    }

    private void OnEnable()
    {
        _originalPos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (_shakeTimer > 0)
        {
            transform.localPosition = _originalPos + Random.insideUnitSphere * ShakeAmount[_shakeLevel];
            _shakeTimer -= Time.deltaTime;
        }
        else
        {
            _shakeTimer = 0;
            transform.localPosition = _originalPos;
        }
    }
}
