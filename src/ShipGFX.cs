/*
 * Shakes the ship graphics and plays a hit sound each time Shake is called, which ShipTile does on
 * every hit. The local position jitters for ShakeDuration seconds around the position captured on
 * enable, then snaps back.
 */
using UnityEngine;

public class ShipGFX : MonoBehaviour
{
    public static ShipGFX Instance;
    public float ShakeDuration;
    public float ShakeAmount;
    private Vector3 _originalPos;
    private float _shakeTimer;
    public AudioClip AudioClip;
    private AudioSource _audioSource;

    private void Start()
    {
        if(Instance == null)
        {
            Instance = this;
        }
        _audioSource = GetComponent<AudioSource>();
    }

    public void Shake()
    {
        _audioSource.PlayOneShot(AudioClip);
        // A new hit restarts the timer rather than extending it.
        _shakeTimer = ShakeDuration;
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
            var pos = _originalPos + Random.insideUnitSphere * ShakeAmount;
            // Zeroing z keeps the jitter in the 2D plane.
            pos.z = 0;
            transform.localPosition = pos;
            _shakeTimer -= Time.deltaTime;
        }
        else
        {
            _shakeTimer = 0;
            transform.localPosition = _originalPos;
        }
    }
}
