/*
 * Tracks one hull tile's hit points: damage lowers them and shakes the ship, repairs raise them up
 * to MaxHP, and the sprite follows the value through the Sprites_HP thresholds. Below zero, the
 * tile kills the player objects standing on it and switches to its destroyed state.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipTile : MonoBehaviour
{
    public List<Sprite> Sprites;
    public List<int> Sprites_HP;
    public SpriteRenderer Renderer;
    public int MaxHP;
    public LayerMask PlayerLayerMask;
    public List<Collider2D> CollidersDeactivate;
    public List<Collider2D> CollidersActivate;

    private int _hp;
    public AudioClip DeathClip;
    private AudioSource _audioSource;

    void Start()
    {
        _audioSource = GetComponent<AudioSource>();
        _hp = MaxHP;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            OnDamage(1);
        }

        VerifyGameOver();
    }

    public void OnDamage(int amount)
    {
        ShipGFX.Instance.Shake();
        _hp -= amount;
        // The tile breaks only when its hit points drop below zero: with MaxHP 3, hits leave 2, 1,
        // 0 and -1, so the fourth hit breaks it.
        if(_hp < 0)
        {
            var collisions = Physics2D.OverlapBoxAll(transform.position, transform.localScale, 0, PlayerLayerMask);
            foreach(var collision in collisions)
            {
                if (_audioSource != null)
                {
                    _audioSource.PlayOneShot(DeathClip);
                }
                Destroy(collision.gameObject);
            }
            OnDestruction();
        }
        else
        {
            VerifySpriteChange();
        }
    }

    void VerifyGameOver()
    {
        var playerInputs = FindObjectsOfType<PlayerInput>();
        // Each tile checks this every frame, and game over fires once no PlayerInput can be found.
        if(playerInputs.Length == 0)
        {
            GameManager.Instance.OnGameOver();
        }
    }

    void OnDestruction()
    {
        foreach(var c in CollidersDeactivate)
        {
            c.enabled = false;
        }
        foreach (var c in CollidersActivate)
        {
            c.enabled = true;
        }
        // Enemies only hit colliders tagged Spaceship, so after untagging they pass over the
        // broken tile.
        tag = "Untagged";
        Renderer.enabled = false;
    }

    public void OnRepair()
    {
        _hp++;
        VerifySpriteChange();
        if(_hp > MaxHP)
        {
            _hp = MaxHP;
        }
    }

    private void VerifySpriteChange()
    {
        // Sprites_HP holds ascending thresholds: with [0, 2, 4], hp 1 shows sprite 0, hp 3 sprite
        // 1 and hp 5 sprite 2, while a value equal to a threshold leaves the sprite as it was.
        for (int i = 0; i < Sprites_HP.Count; i++)
        {
            if (i == (Sprites_HP.Count - 1))
            {
                if (_hp > Sprites_HP[i])
                {
                    Renderer.sprite = Sprites[i];
                }
            }
            else
            {
                int hp = Sprites_HP[i];
                int nextHp = Sprites_HP[i + 1];
                if (_hp > hp && _hp < nextHp)
                {
                    Renderer.sprite = Sprites[i];
                }
            }
        }
    }
}
