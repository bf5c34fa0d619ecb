/*
 * Breaks a rock pile when the snake body hits it: plays its three particle systems, disables its
 * own collider so a second hit cannot break it again, and destroys every rock piece.
 */
using UnityEngine;

public class SnakeBossRocks : MonoBehaviour {

    public GameObject[] rocks;
    public GameObject particleSmoke, particleRocks1, particleRocks2;

	public void BreakSnakeRocks() 
    {
        particleRocks1.GetComponent<ParticleSystem>().Play();
        particleRocks2.GetComponent<ParticleSystem>().Play();
        particleSmoke.GetComponent<ParticleSystem>().Play();

        gameObject.GetComponent<Collider>().enabled = false;

        for(int i = 0; i < rocks.Length; i++) 
        {
            Destroy(rocks[i]);
        }
    }
}
