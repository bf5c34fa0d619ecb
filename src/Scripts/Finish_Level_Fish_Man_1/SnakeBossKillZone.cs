/*
 * Tracks whether an object tagged Player is inside this trigger, for SnakeBoss.CheckKillZone to
 * read.
 */
using UnityEngine;

public class SnakeBossKillZone : MonoBehaviour {

    public bool inKillZone;

    private void OnTriggerEnter(Collider col) 
    {
        if(col.CompareTag("Player")) 
        {
            inKillZone = true;
        }
    }

    private void OnTriggerExit(Collider col) 
    {
        if(col.CompareTag("Player")) 
        {
            inKillZone = false;
        }
    }

}
