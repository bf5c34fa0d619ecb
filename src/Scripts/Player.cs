/*
 * Holds the player's health and flags; Hurt subtracts damage whatever its source and marks the
 * player dead once health reaches zero or below.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public static Player instance;

    public float health = 100f;
    public bool isDead;
    public bool canMove = true;

    void Awake()
    {
        instance = this;
    }

    public void Hurt(float damage, DamageSource source)
    {
        health -= damage;
        if (health <= 0f)
        {
            isDead = true;
        }
    }

    public void DisableMovement()
    {
        canMove = false;
    }
}
