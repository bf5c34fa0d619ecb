/*
 * Handles collisions of the snake boss body. Rocks, fences and flame rocks with the matching tag
 * are broken or killed whether or not the boss is alive. While the boss is alive, touching the
 * player deals 50 damage during a charge; outside a charge it starts a fast-charge grab that kills
 * shortly after.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SnakeBossBody : MonoBehaviour {

    public SnakeBoss snakeBoss;

    public AudioClip[] impactRock, impactFence;
    
    protected AudioSource _audioSource;

	private void Start()
	{
        _audioSource = GetComponent<AudioSource>();
	}

	private void OnCollisionEnter(Collision col)
    {
        if(col.transform.CompareTag("SnakeRock")) 
        {
            SnakeBossRocks snakeBossRocks = col.gameObject.GetComponent<SnakeBossRocks>();

            if(snakeBossRocks)
            {
                snakeBossRocks.BreakSnakeRocks();

                // Picks one of the first two impact clips.
                _audioSource.PlayOneShot(impactRock[UnityEngine.Random.Range(0, 2)]);
            }
        }
        else if(col.transform.CompareTag("SnakeFence")) 
        {
            SnakeBossFence snakeBossFence = col.gameObject.GetComponent<SnakeBossFence>();
            
            if(snakeBossFence)
            {
                snakeBossFence.BreakSnakeFence();

                _audioSource.PlayOneShot(impactFence[UnityEngine.Random.Range(0, 2)]);
            }
        }
        else if (col.transform.CompareTag("Flamerock")) 
        {

            EnemyFlameRock flameRockEnemy = col.gameObject.GetComponent<EnemyFlameRock>();
            
            if(flameRockEnemy)
            {
                flameRockEnemy.Die();
            }
        }
        else if (!snakeBoss.isDead) 
        {
            // Outside a charge, contact freezes the player, plays FastCharge and deals 1000 damage
            // 0.25 s later in WaitHurtPlayer.
            if (col.transform.CompareTag("Player") && !Player.instance.isDead)
            {
                if (snakeBoss.isCharge)
                {
                    Player.instance.Hurt(50f, DamageSource.GiantSnake);
                }
                else
                {
                    snakeBoss.animator.SetTrigger("FastCharge");

                    Player.instance.DisableMovement();
                    StartCoroutine(WaitHurtPlayer());
                }
            }
        }
    }

    public IEnumerator WaitHurtPlayer() 
    {
        yield return new WaitForSeconds(0.25f);
        Player.instance.Hurt(1000f, DamageSource.GiantSnake);
    }
}
